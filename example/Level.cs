/*
 * Builds one level scene: the minimap layer, the player with knife, gun and hitbox, a GameManager
 * carrying PlayerStats and the upgrade scripts, the cameras, the room generator settings, the
 * first minimap room and a holder of disabled upgrade effects. Prefab objects come first from the
 * nested Prefabs class, and the scene's scripts receive references to them as fields. Overlay
 * builds the HUD, upgrade menu and the pause and death menus, filling the matching PlayerStats
 * fields as it goes. Inside Prefabs the construction order matters, since later prefabs copy or
 * point at earlier ones.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Scenes 2, 3 and 4: a level, the same builder for each (see ../shared/SCENES.md), with the
// prefabs that its scripts copy. Art and sound are blank placeholders.
public static class Level
{
    const float roomSize = 20;
    /// <summary>
    /// Layer index for minimap objects; Build names it, and Prefabs puts minimap rooms and walls on
    /// it.
    /// </summary>
    const int minimapLayer = 8;

    public static void Build()
    {
        // Names the layer, then turns off 2D collisions between it and each of the 32 layers,
        // itself included, so minimap rooms, which carry a Rigidbody2D and a BoxCollider2D, touch
        // nothing in physics.
        LayerMask.layerNames[minimapLayer] = "Minimap";
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(minimapLayer, layer);
        }
        // Every prefab reference below comes from this one Prefabs instance, built through
        // Engine.Prefab.
        Prefabs p = Engine.Prefab(() => new Prefabs());

        GameObject player = Obj("Player", null, "Player");
        Add<Rigidbody2D>(player);
        Add<BoxCollider2D>(player, c => c.size = new Vector2(0.8f, 0.8f));
        Add<SpriteRenderer>(player, r => r.sprite = Sprite("player"));
        Add<Animator>(player);
        Add<PlayerMovement>(player);
        // Knife and gun both sit 0.3 to the player's right. The blade is 0.6 further along the
        // knife, so 0.9 from the player's origin, with a thin trigger collider tagged Weapon.
        GameObject knife = Obj("Knife", player.transform, null, 0.3f);
        Add<KnifeBehavior>(knife);
        Add<WeaponStats>(knife, w => w.damage = 10);
        GameObject blade = Obj("Blade", knife.transform, "Weapon", 0.6f);
        Add<BoxCollider2D>(blade, c => { c.size = new Vector2(0.8f, 0.2f); c.isTrigger = true; });
        Add<SpriteRenderer>(blade, r => r.sprite = Sprite("blade"));
        Add<KnifeStab>(blade);
        GameObject gun = Obj("Gun", player.transform, null, 0.3f);
        Add<SpriteRenderer>(gun, r => r.sprite = Sprite("pistol"));
        Add<SimpleGunBehavior>(gun);
        Add<SimpleShot>(gun, s => s.projectile = p.playerBullet);
        // Pistol stats: six rounds a clip, a reload cooldown of 1.5 and a fire rate of 0.3. Its
        // FirePoint sits 0.5 along the gun, so 0.8 from the player.
        Add<WeaponStats>(gun, w => { w.damage = 10; w.fireRate = 0.3f; w.range = 1; w.accuracy = 0.05f; w.projectileForce = 12; w.ammoPerClip = 6; w.reloadCD = 1.5f; });
        Obj("FirePoint", gun.transform, null, 0.5f);
        // The reload slider starts inactive under a canvas that is a child of the player, so it
        // moves with the player.
        GameObject reloadCanvas = Ui("ReloadCanvas", player.transform);
        Slider reloadSlider = Add<Slider>(Ui("ReloadSlider", reloadCanvas.transform, false));
        GameObject hitbox = Obj("PlayerHitbox", player.transform, "PlayerHitbox");
        Add<BoxCollider2D>(hitbox, c => { c.size = new Vector2(0.8f, 0.8f); c.isTrigger = true; });

        GameObject manager = Obj("GameManager");
        PlayerStats stats = Add<PlayerStats>(manager, s => { s.maxHealth = 100; s.iTime = 1; });
        Add<PlayerMenus>(manager);
        Add<PCharWeapon>(manager);
        Add<PCharBoots>(manager);
        Add<PCharArmor>(manager);
        Add<KCharWeapon>(manager);
        Add<KCharBoots>(manager);
        Add<KCharArmor>(manager);
        Overlay(stats, p);

        GameObject cameraHolder = Obj("CameraHolder");
        Add<CameraFollow>(cameraHolder);
        // Tagged MainCamera, the tag Camera.main looks for; Program's screen listing converts
        // object positions through this camera. Its parent CameraHolder carries the CameraFollow.
        GameObject mainCamera = Obj("Main Camera", cameraHolder.transform, "MainCamera");
        Add<Camera>(mainCamera, c => c.orthographicSize = 5);
        Add<CameraShake>(mainCamera);
        GameObject minimapCamera = Obj("MinimapCamera");
        Add<Camera>(minimapCamera);
        Add<MinimapFollow>(minimapCamera);

        Add<RoomStats>(Obj("RoomStats"), r =>
        {
            r.portal = p.portal;
            r.gameRoom = p.gameRoom;
            r.bossPointerPrefab = p.bossPointer;
            r.bossMarker = p.bossMarker;
            r.roomLayouts = new List<GameObject> { p.layoutTwoWaves, p.layoutOneWave };
            r.bossLayouts = new List<GameObject> { p.bossLayout };
            r.maxRooms = 8;
            r.roomSize = roomSize;
        });
        // The starting minimap room is built like the room prefab, under a Rooms object. Its
        // roomSpawner points at the prefab room, while the prefab's own roomSpawner points at
        // itself.
        GameObject firstRoom = p.MinimapRoom(Obj("Room", Obj("Rooms").transform));
        firstRoom.GetComponent<Room>().roomSpawner = p.room;

        // The three upgrade effects sit disabled on the holder: a repellent aura of range 0.25, a
        // poison aura of range 0.5 and a creep trail.
        GameObject holder = Obj("UpgradesHolder", null, "UpgradesHolder");
        Add<UpgradesHolder>(holder);
        Add<AddRepellantAura>(holder, a => { a.aura = p.repellentAura; a.range = 0.25f; a.enabled = false; });
        Add<AddDamageAura>(holder, a => { a.aura = p.poisonAura; a.range = 0.5f; a.enabled = false; });
        Add<WalkingCreepUpgrade>(holder, w => { w.creep = p.creep; w.enabled = false; });
    }

    // The UI that PlayerStats' fields point at; one copy lives through a run's levels.
    static void Overlay(PlayerStats stats, Prefabs p)
    {
        GameObject overlay = Ui("UI Overlay", null);
        overlay.tag = "UIOverlay";
        Add<DontDestroyOnLoad>(overlay);
        Transform o = overlay.transform;
        stats.healthText = Text("healthText", o);
        stats.healthSlider = Add<Slider>(Ui("healthSlider", o));
        stats.coinText = Text("coinText", o);
        stats.batteryText = Text("batteryText", o);
        stats.bossBar = Ui("bossBar", o, false);
        stats.bossHealthSlider = Add<Slider>(Ui("bossHealthSlider", stats.bossBar.transform), s => s.value = 1);
        GameObject ammoTab = Ui("ammoTab", o);
        stats.activeAmmoText = Text("activeAmmoText", ammoTab.transform);
        stats.maxAmmoText = Text("maxAmmoText", ammoTab.transform);

        stats.upgradeMenu = Ui("upgradeMenu", o, false);
        Transform menu = stats.upgradeMenu.transform;
        Sprite filled = Sprite("filledNode"), empty = Sprite("emptyNode");
        // One slot per upgrade type. Each slot gets a Button tagged Button with no listener, a
        // Nodes object whose ButtonScript knows its type and both node sprites, and ten node
        // images named WEAPON1 to WEAPON10 (and likewise for the other slots) that start empty.
        foreach ((string slot, ButtonScript.whichUpgrade type) in new[] { ("WEAPON", ButtonScript.whichUpgrade.WEAPON), ("BOOTS", ButtonScript.whichUpgrade.BOOTS), ("ARMOR", ButtonScript.whichUpgrade.ARMOR) })
        {
            GameObject holder = Ui(slot + "Slot", menu);
            Button(slot, holder.transform, null, null).tag = "Button";
            GameObject nodes = Ui(slot + "Nodes", holder.transform);
            Add<ButtonScript>(nodes, b => { b.upgradeType = type; b.filledNode = filled; b.emptyNode = empty; });
            for (int i = 1; i <= 10; i++)
            {
                Image node = Image(slot + i, nodes.transform, empty);
                // The hover trigger calls mouseEntered and mouseExited on the NodeDetect of the
                // same node.
                Hover(node.gameObject, Add<NodeDetect>(node.gameObject), "mouseEntered", "mouseExited");
            }
        }
        GameObject bar = Ui("nodeBar", menu);
        FillUpgradeUI fill = Add<FillUpgradeUI>(bar, f => { f.openNode = empty; f.filledNode = filled; });
        for (int i = 1; i <= 10; i++)
        {
            Image("barNode" + i, bar.transform, empty);
        }
        Button("upgrade", menu, fill, "upgrade");
        stats.damageStatText = Text("damageStatText", menu);
        stats.reloadStatText = Text("reloadStatText", menu);
        stats.fireRateText = Text("fireRateText", menu);
        stats.armorStatText = Text("armorStatText", menu);
        stats.speedStatText = Text("speedStatText", menu);
        stats.rangeStatText = Text("rangeStatText", menu);
        stats.descriptionText = Text("descriptionText", Ui("descriptionPanel", o, false).transform);
        Add<FollowMouse>(Image("cursor", o, Sprite("cursor")).gameObject);

        // The pause and death menus are separate copies from Menu, each starting inactive with its
        // own MenuButtonsEffects.
        stats.pauseMenu = Menu("pauseMenu", o);
        stats.deathMenu = Menu("deathMenu", o);
        Ui("MAINMINIMAP", Ui("MinimapWindow", Ui("Static UI Panel", o).transform).transform);
    }

    /// <summary>
    /// Every button and the volume slider call methods on the menu's own MenuButtonsEffects. The
    /// settings panel starts inactive and holds the slider and the close button.
    /// </summary>
    static GameObject Menu(string name, Transform parent)
    {
        GameObject menu = Ui(name, parent, false);
        MenuButtonsEffects effects = Add<MenuButtonsEffects>(menu);
        Button("restart", menu.transform, effects, "restart");
        Button("mainMenu", menu.transform, effects, "mainMenu");
        Button("openSettings", menu.transform, effects, "openSettings");
        effects.settingsPanel = Ui("settingsPanel", menu.transform, false);
        effects.volumeSlider = Slider("volumeSlider", effects.settingsPanel.transform, effects, "updateVolume");
        Button("closeSettings", effects.settingsPanel.transform, effects, "closeSettings");
        return menu;
    }

    // The prefabs of a level: made once per load, never live; only their copies are.
    class Prefabs
    {
        public GameObject playerBullet, enemyBullet, mageBall, coin, battery, lootDrop, portal, bossPointer, bossMarker;
        public GameObject repellentAura, poisonAura, creep, shootyBot, room, gameRoom;
        public GameObject grunt, shotgunner, mage, bouncy, electric, monkey;
        public GameObject layoutTwoWaves, layoutOneWave, bossLayout;
        /// <summary>
        /// Each list gets four walls, one per loop pass. The same two list objects go to every room
        /// that MinimapRoom builds, so all those rooms share them.
        /// </summary>
        readonly List<GameObject> minimapCloseWalls = new List<GameObject>(), minimapOpenWalls = new List<GameObject>();

        public Prefabs()
        {
            // Only the player bullet gets a shared material, with bounciness 1. The enemy bullet
            // and mage ball differ from it only in tag and behaviour script.
            playerBullet = Bullet("bullet", "BulletFire");
            Add<BulletBehavior>(playerBullet);
            playerBullet.GetComponent<Rigidbody2D>().sharedMaterial = new PhysicsMaterial2D { bounciness = 1 };
            enemyBullet = Bullet("enemyBullet", "EnemyFire");
            Add<EnemyBulletBehavior>(enemyBullet);
            mageBall = Bullet("mageBall", "EnemyFire");
            Add<SpiritMageBallBehavior>(mageBall);
            coin = Pickup("coin", CurrencyPickup.pickUpObject.COIN);
            battery = Pickup("battery", CurrencyPickup.pickUpObject.BATTERY);
            lootDrop = Obj("lootDrop");
            // Loot drops take coinMin 1, coinMax 4, dropRange 1 and gemChance 30, and the battery
            // pickup is what they get as their gem.
            Add<CreateLootDrop>(lootDrop, l => { l.coinMin = 1; l.coinMax = 4; l.gemChance = 30; l.dropRange = 1; l.coin = coin; l.gem = battery; });
            portal = Thing("portal", 1);
            Add<Portal>(portal);
            bossPointer = Image("bossPointer", null, Sprite("bossPointer")).gameObject;
            bossPointer.transform.localPosition = new Vector3(0, 40);
            bossMarker = Thing("bossMarker");
            repellentAura = Thing("repellentAura");
            poisonAura = Thing("poisonAura");
            creep = Thing("creep", 0.3f, "Perishable");
            Add<CreepBehavior>(creep, c => c.lifespan = 3);
            // Thing makes the 0.3 circle a trigger; here the bot's circle is set back to solid and
            // gets a Rigidbody2D, so the bot collides physically.
            shootyBot = Thing("shootyBot", 0.3f);
            shootyBot.GetComponent<Collider2D>().isTrigger = false;
            Add<Rigidbody2D>(shootyBot);
            Add<ShootyBotBehavior>(shootyBot, s => s.speed = 2);
            for (int side = 0; side < 4; side++)
            {
                minimapCloseWalls.Add(MinimapWall("minimapClosedWall"));
                minimapOpenWalls.Add(MinimapWall("minimapOpenWall"));
            }
            room = MinimapRoom(Obj("Room"));
            room.GetComponent<Room>().roomSpawner = room;

            // Enemies are built before the layouts, because Layout copies them as they are at that
            // moment. Bouncy must also exist before monkey, whose minion spawner takes it.
            grunt = Enemy("grunt", 30, g => Add<EnemyBehavior>(g, e => { e.speed = 1.5f; e.minMove = 1; e.maxMove = 2; e.waitTime = 1; }));
            // Enemy weapons as fireRate and damage: grunt 1.5 and 10, shotgunner 2.5 and 8, mage 1
            // and 15. Grunt and shotgunner both fire the enemy bullet.
            Weapon(grunt, 1.5f, 10).AddComponent<EnemyShoot>().projectile = enemyBullet;
            shotgunner = Enemy("shotgunner", 40, g => Add<EnemyBehavior>(g, e => { e.speed = 1; e.minMove = 1; e.maxMove = 2; e.waitTime = 1; }));
            Weapon(shotgunner, 2.5f, 8).AddComponent<ShotgunShot>().projectile = enemyBullet;
            mage = Enemy("mage", 30, g => Add<SpiritMageBehavior>(g, e => e.speed = 1));
            // The staff fires mage balls and turns at rotateSpeed 90. Its child Scope carries a
            // LineRenderer, which the screen listing prints as a line.
            GameObject staff = Weapon(mage, 1, 15);
            Add<SpiritMageAttack>(staff, a => { a.projectile = mageBall; a.rotateSpeed = 90; });
            Add<LineRenderer>(Obj("Scope", staff.transform, "Scope"));
            bouncy = Enemy("bouncy", 30, g =>
            {
                Add<EnemyBehavior>(g, e => { e.speed = 2; e.minMove = 1; e.maxMove = 3; e.waitTime = 0.5f; });
                Add<BouncyBoiBehavior>(g, b => b.damage = 5);
            });
            electric = Enemy("electric", 30, g =>
            {
                g.GetComponent<Rigidbody2D>().drag = 1;
                Add<ElectricityDudeBehavior>(g, e => { e.startVel = 2; e.idleThreshold = 0.3f; e.waitTime = 1; e.damage = 10; });
            });
            // The boss has 200 health and isBoss set on its EntityStats. It also has a child
            // minionSpawner whose toSpawn is bouncy, at offset 3, with the usual loot drop.
            monkey = Enemy("monkey", 200, g =>
            {
                g.GetComponent<Rigidbody2D>().drag = 2;
                g.GetComponent<EntityStats>().isBoss = true;
                Add<MonkeyBehavior>(g, m => { m.damage = 20; m.spawnRate = 5; m.speed = 4; m.waitTime = 1; });
                Add<ContinuousSpawning>(Obj("minionSpawner", g.transform), c => { c.toSpawn = bouncy; c.lootDrop = lootDrop; c.offset = 3; });
            });

            // In layoutTwoWaves, wave one holds grunt, shotgunner and mage above the centre, and
            // wave two holds bouncy, electric and a grunt spawner below it. Spawner objects are
            // made only here, with a spawnDelay of 2.
            layoutTwoWaves = Layout("layoutTwoWaves",
                new[] { (grunt, -5f, 4f), (shotgunner, 5f, 4f), (mage, 0f, 6f) },
                new[] { (bouncy, -5f, -4f), (electric, 5f, -4f), (Spawner(grunt), 0f, -6f) });
            layoutOneWave = Layout("layoutOneWave", new[] { (grunt, -4f, 4f), (bouncy, 4f, 4f), (electric, 0f, -5f) });
            bossLayout = Layout("bossLayout", new[] { (monkey, 0f, 5f) });
            // Built last, because its bot shop hands out the shootyBot prefab.
            gameRoom = GameRoom();
        }

        /// <summary>
        /// A radius of 0 leaves the object with no collider, while any positive radius adds a
        /// trigger circle. The sprite takes the object's name, so minimap walls made through here
        /// have a sprite but no collider.
        /// </summary>
        static GameObject Thing(string name, float radius = 0, string tag = null)
        {
            GameObject g = Obj(name, null, tag);
            Add<SpriteRenderer>(g, r => r.sprite = Sprite(name));
            if (radius > 0)
            {
                Add<CircleCollider2D>(g, c => { c.radius = radius; c.isTrigger = true; });
            }
            return g;
        }

        static GameObject Bullet(string name, string tag)
        {
            GameObject g = Thing(name, 0.15f, tag);
            // Light, as the repellent aura's push (AddForce of 0.05 per unit) needs to blow them back.
            Add<Rigidbody2D>(g, r => r.mass = 0.0001f);
            return g;
        }

        /// <summary>
        /// Coins and batteries differ only in currObj. Both are 0.25 triggers tagged Consumables,
        /// gain 1 each and move toward the player at moveSpeed 0.1.
        /// </summary>
        GameObject Pickup(string name, CurrencyPickup.pickUpObject kind)
        {
            GameObject g = Thing(name, 0.25f, "Consumables");
            Add<CurrencyPickup>(g, c => { c.currObj = kind; c.pickupGain = 1; });
            Add<TravelToPlayer>(g, t => t.moveSpeed = 0.1f);
            return g;
        }

        static GameObject MinimapWall(string name)
        {
            GameObject g = Thing(name);
            g.layer = minimapLayer;
            return g;
        }

        /// <summary>
        /// Turns a given object into a minimap room on the minimap layer; Build uses it for the
        /// starting room and the constructor uses it for the room prefab. wallDirs starts as four
        /// zeros, one per side.
        /// </summary>
        public GameObject MinimapRoom(GameObject g)
        {
            g.layer = minimapLayer;
            Add<SpriteRenderer>(g, r => r.sprite = Sprite("minimapRoom"));
            Add<Rigidbody2D>(g);
            Add<BoxCollider2D>(g);
            Add<Room>(g, r =>
            {
                r.maxBranches = 4;
                r.closeWalls = minimapCloseWalls;
                r.openWalls = minimapOpenWalls;
                r.wallDirs = new List<int> { 0, 0, 0, 0 };
            });
            return g;
        }

        /// <summary>
        /// The body gets a solid 0.8 box, and a child tagged EnemyHitbox gets a larger 1.2 trigger
        /// box. mover runs after the Rigidbody2D and EntityStats are added, so it can set drag or
        /// isBoss on them.
        /// </summary>
        GameObject Enemy(string name, float health, System.Action<GameObject> mover)
        {
            GameObject g = Thing(name, 0, "Enemy");
            Add<Rigidbody2D>(g);
            Add<BoxCollider2D>(g, c => c.size = new Vector2(0.8f, 0.8f));
            Add<EntityStats>(g, e => { e.maxHealth = health; e.lootDrop = lootDrop; e.dontDetectTags = new List<string>(); });
            mover(g);
            Add<BoxCollider2D>(Obj("EnemyHitbox", g.transform, "EnemyHitbox"), c => { c.size = new Vector2(1.2f, 1.2f); c.isTrigger = true; });
            return g;
        }

        /// <summary>
        /// The weapon sits 0.5 in front of the enemy and its FirePoint 0.4 further, 0.9 in all. Its
        /// sprite is the enemy's name plus Weapon, for example gruntWeapon, and every enemy weapon
        /// shares range 3 and projectileForce 5.
        /// </summary>
        static GameObject Weapon(GameObject enemy, float fireRate, float damage)
        {
            GameObject g = Obj("weapon", enemy.transform, "EnemyWeapon", 0.5f);
            Add<SpriteRenderer>(g, r => r.sprite = Sprite(enemy.name + "Weapon"));
            Add<WeaponStats>(g, w => { w.fireRate = fireRate; w.damage = damage; w.range = 3; w.projectileForce = 5; });
            Add<Animator>(g);
            Obj("FirePoint", g.transform, "FirePoint", 0.4f);
            return g;
        }

        GameObject Spawner(GameObject enemy)
        {
            GameObject g = Obj("enemySpawner");
            Add<EnemySpawner>(g, s => { s.enemy = enemy; s.spawnDelay = 2; });
            return g;
        }

        /// <summary>
        /// Each inner array becomes one inactive child, wave1, wave2 and so on, under Enemies In
        /// Layout, holding copies of the given prefabs at local positions. The copies get their
        /// prefab's name back, because Instantiate adds a (Clone) suffix.
        /// </summary>
        static GameObject Layout(string name, params (GameObject enemy, float x, float y)[][] waves)
        {
            GameObject layout = Obj(name, null, "Layout");
            GameObject enemies = Obj("Enemies In Layout", layout.transform, "Enemies In Layout");
            for (int w = 0; w < waves.Length; w++)
            {
                GameObject wave = Obj("wave" + (w + 1), enemies.transform);
                wave.SetActive(false);
                foreach ((GameObject enemy, float x, float y) in waves[w])
                {
                    GameObject copy = Object.Instantiate(enemy, wave.transform);
                    copy.name = enemy.name;
                    copy.transform.localPosition = new Vector3(x, y);
                }
            }
            return layout;
        }

        /// <summary>
        /// closeWalls, openWalls and doors are filled in side order 0 to 3, so index i in each list
        /// belongs to the same side. Each door's dir is that side cast to DoorScript.state.
        /// </summary>
        GameObject GameRoom()
        {
            GameObject g = Obj("gameRoom");
            GameRoom script = Add<GameRoom>(g);
            script.closeWalls = new List<GameObject>();
            script.openWalls = new List<GameObject>();
            script.doors = new List<GameObject>();
            for (int side = 0; side < 4; side++)
            {
                GameObject closed = Thing("closedWall", 0, "Wall");
                Add<BoxCollider2D>(closed, c => c.size = new Vector2(1.8f, 0.1f));
                script.closeWalls.Add(closed);
                GameObject open = Thing("openWall", 0, "Wall");
                // The open wall spans the same 1.8 as the closed one, but as two 0.6 boxes centred
                // at -0.6 and 0.6. These cover -0.9 to -0.3 and 0.3 to 0.9, leaving a 0.6 gap in
                // the middle.
                Add<BoxCollider2D>(open, c => { c.size = new Vector2(0.6f, 0.1f); c.offset = new Vector2(-0.6f, 0); });
                Add<BoxCollider2D>(open, c => { c.size = new Vector2(0.6f, 0.1f); c.offset = new Vector2(0.6f, 0); });
                script.openWalls.Add(open);
                GameObject door = Thing("door", 0, "Wall");
                Add<BoxCollider2D>(door, c => c.size = new Vector2(6, 1));
                Add<DoorScript>(door, d => { d.dir = (DoorScript.state)side; d.gameRoom = g; d.closedDoorSprite = Sprite("doorClosed"); d.openDoorSprite = Sprite("doorOpen"); });
                script.doors.Add(door);
            }
            // The base layout has an empty Enemies In Layout child and three shops 4 apart at y 5:
            // healthShop at cost 5 with argument 20, batteryShop at cost 5 with 1, and botShop at
            // cost 10 with the shootyBot prefab.
            script.baseLayout = Obj("baseLayout", null, "Layout");
            Obj("Enemies In Layout", script.baseLayout.transform, "Enemies In Layout");
            Shop("healthShop", 5, "buyHealth", 20, script.baseLayout.transform, -4);
            Shop("batteryShop", 5, "buyBatteries", 1, script.baseLayout.transform, 0);
            Shop("botShop", 10, "spawnShootyBot", shootyBot, script.baseLayout.transform, 4);
            return g;
        }

        static void Shop(string name, int cost, string method, object argument, Transform parent, float x)
        {
            GameObject item = Ui(name, parent);
            item.transform.localPosition = new Vector3(x, 5);
            ShopButtons shop = Add<ShopButtons>(item, s => s.cost = cost);
            shop.costText = Text(name + "Cost", item.transform);
            Button(method, item.transform, shop, method, argument);
        }
    }
}
