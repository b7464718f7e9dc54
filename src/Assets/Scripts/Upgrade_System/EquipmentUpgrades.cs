/*
 * Defines the purchasable upgrade cards. Each subclass builds a five-line description (title,
 * blank, detail, blank, battery cost) in its constructor and applies its effect in upgrade(). Stat
 * upgrades change numbers on PlayerStats or the equipped weapon's WeaponStats and usually refresh
 * the stat text. Ability upgrades attach components to the player, the weapon, or the weapon's
 * first child, and aura and trail upgrades copy template settings from components on
 * playerStats.upgradesHolder. The cost appears only in the text; upgrade() never checks or deducts
 * it, and every instance reads the PlayerStats.playerStats singleton when it is constructed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class EquipmentUpgrades
{
    /// <summary>
    /// Resolved once per instance at construction, before the subclass constructor body runs, so
    /// PlayerStats.playerStats must already hold a weapon carrying WeaponStats; the reference stays
    /// bound to that weapon's WeaponStats for every later upgrade() call.
    /// </summary>
    protected WeaponStats weaponStats = PlayerStats.playerStats.getWeapon().GetComponent<WeaponStats>();
    protected PlayerStats playerStats = PlayerStats.playerStats;
    /// <summary>
    /// Every subclass fills exactly five entries: title, blank line, detail, blank line, then the
    /// battery cost.
    /// </summary>
    public List<string> description = new List<string>();

    /// <summary>
    /// Applies the effect to the live player or weapon at the moment of the call; most stat
    /// upgrades stack additively if called again.
    /// </summary>
    public abstract void upgrade();
}

public class AddDamage : EquipmentUpgrades
{
    private float addedDamage;
    public AddDamage(float damage, int cost)
    {
        addedDamage = damage;
        description.Add("Damage Up!");
        description.Add("");
        description.Add("Add " + addedDamage.ToString() + " Damage!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }
    public override void upgrade()
    {
        // Additive and unclamped, so a negative amount lowers damage; the stat text is refreshed
        // afterwards so the display matches.
        weaponStats.damage += addedDamage;
        playerStats.updateStatText();
    }
}

public class AddHealth : EquipmentUpgrades
{
    private float addedHealth;
    public AddHealth(float health, int cost)
    {
        addedHealth = health;
        description.Add("Health Up!");
        description.Add("");
        description.Add("Add " + addedHealth.ToString() + " Health!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }
    public override void upgrade()
    {
        // Max health is changed through PlayerStats.addMaxHealth rather than a field here, so any
        // display refresh is up to that method.
        playerStats.addMaxHealth(addedHealth);
    }
}

public class AddSpeed : EquipmentUpgrades
{
    private float addedSpeed;

    public AddSpeed(float speed, int cost)
    {
        addedSpeed = speed;
        // Only the flavor text depends on this; 5 or more (5f itself included, since the test is
        // strictly less than) shows the joke card, and upgrade() adds the same amount either way.
        if(addedSpeed < 5f)
        {
            description.Add("Speed Up!");
            description.Add("");
            description.Add("Add " + addedSpeed.ToString() + " Speed!");
            description.Add("");
            description.Add("Batteries: " + cost.ToString());
        }
        else
        {
            description.Add("I AM SPEED!");
            description.Add("");
            description.Add("OH GOD HE'S TOO FAST!");
            description.Add("");
            description.Add("Batteries: " + cost.ToString());
        }
        
    }

    public override void upgrade()
    {
        playerStats.speed += addedSpeed;
        playerStats.updateStatText();
    }
}

public class AddDashSpeed : EquipmentUpgrades
{
    private float addedSpeed;

    public AddDashSpeed(float speed, int cost)
    {
        addedSpeed = speed;
        description.Add("Dash Speed Up!");
        description.Add("");
        description.Add("Add " + addedSpeed.ToString() + " Speed!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        playerStats.dashSpeed += addedSpeed;
        playerStats.updateStatText();
    }
}

public class AddAmmo : EquipmentUpgrades
{
    private int addedAmmo;

    public AddAmmo(int ammo, int cost)
    {
        addedAmmo = ammo;
        description.Add("Ammo Up!");
        description.Add("");
        description.Add("Add " + addedAmmo.ToString() + " Ammo!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Grows the clip and then passes the new clip size on, so the displayed maximum follows; a
        // clip of 12 with 3 added reports 15.
        weaponStats.ammoPerClip += addedAmmo;
        playerStats.updateStatText();
        playerStats.updateMaxAmmoCount(weaponStats.ammoPerClip);
    }
}

public class AddFireRate : EquipmentUpgrades
{
    private float addedFireRate;
    
    public AddFireRate(float fireRate, int cost)
    {
        addedFireRate = fireRate;
        description.Add("Fire Rate Up!");
        description.Add("");
        description.Add("Add " + addedFireRate.ToString() + " Fire Rate!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Lowers the stored value and floors it at zero: 0.3 minus 0.5 gives -0.2, which is reset
        // to 0.
        weaponStats.fireRate -= addedFireRate;

        if(weaponStats.fireRate < 0)
        {
            weaponStats.fireRate = 0;
        }

        playerStats.updateStatText();
    }
}

public class AddReloadSpeed : EquipmentUpgrades
{
    private float addedReload;
    
    public AddReloadSpeed(float reloadRate, int cost)
    {
        addedReload = reloadRate;
        description.Add("Reload Rate Up!");
        description.Add("");
        description.Add("Add " + addedReload.ToString() + " Reload Rate!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Same floor-at-zero pattern for the reload cooldown: 1.0 minus 0.25 leaves 0.75, while
        // 0.2 minus 0.25 becomes 0.
        weaponStats.reloadCD -= addedReload;

        if(weaponStats.reloadCD < 0)
        {
            weaponStats.reloadCD = 0;
        }
        playerStats.updateStatText();
    }
}

public class AddArmor : EquipmentUpgrades
{
    private float addedArmor;
    
    public AddArmor(float armor, int cost)
    {
        addedArmor = armor;
        description.Add("Armor Up!");
        description.Add("");
        // Only the shown number is scaled by 100; upgrade() adds the raw fraction to armor.
        description.Add("Add " + (addedArmor * 100).ToString() + " Armor!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        playerStats.armor += addedArmor;
        playerStats.updateStatText();
    }
}

public class AddAccuracy : EquipmentUpgrades
{
    private float addedAccuracy;

    public AddAccuracy(float accuracy, int cost)
    {
        addedAccuracy = accuracy;
        description.Add("Accuracy Up!");
        description.Add("");
        description.Add("Pray Less, Snipe More!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Subtracts and floors at zero, the same pattern as fire rate.
        weaponStats.accuracy -= addedAccuracy;

        if(weaponStats.accuracy < 0)
        {
            weaponStats.accuracy = 0;
        }
    }
}

public class AddRange : EquipmentUpgrades
{
    private float addedRange;

    public AddRange(float range, int cost)
    {
        addedRange = range;
        description.Add("Range Up!");
        description.Add("");
        description.Add("Bullets Stay On Screen Longer!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        weaponStats.range += addedRange;
    }
}

public class AddLength : EquipmentUpgrades
{
    private float addedLength;

    public AddLength(float length, int cost)
    {
        addedLength = length;
        // The threshold of 10 only switches the flavor text; the stretch in upgrade() is the same.
        if(length < 10)
        {
            description.Add("Length Up!");
            description.Add("");
            description.Add("Longer Sword!");
            description.Add("");
            description.Add("Batteries: " + cost.ToString());
        }
        else
        {
            description.Add("The Windshield Wiper!");
            description.Add("");
            description.Add("Wipe Away Enemies Like BUGS!");
            description.Add("");
            description.Add("Batteries: " + cost.ToString());
        }
        
    }

    public override void upgrade()
    {
        // Stretches the weapon along its local x axis only: a scale of (1, 1, 1) with 0.5 added
        // becomes (1.5, 1, 1), and each later call keeps adding.
        Vector3 scale = playerStats.getWeapon().transform.localScale;
        playerStats.getWeapon().transform.localScale = new Vector3(scale.x + addedLength, scale.y, scale.z);
    }
}

public class Shotgun : EquipmentUpgrades
{
    private float addedArmor;
    
    public Shotgun(int cost)
    {
        description.Add("ShotPistol!");
        description.Add("");
        description.Add("Turn Your Lame Pistol Into a Shotgun!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // The shotgun behavior is attached first, then fireRate is set to 1 outright, replacing
        // any value earlier fire-rate upgrades had lowered; a fire-rate upgrade bought after this
        // one lowers it from 1.
        playerStats.getWeapon().AddComponent<ShotgunPistol>();
        weaponStats.fireRate = 1;
    }
}

public class Bouncy : EquipmentUpgrades
{
    public Bouncy(int cost)
    {
        description.Add("Bouncy Bullets!");
        description.Add("");
        description.Add("Actual Mayhem!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // A new component is added on each call, with no check for an existing one, unlike the
        // aura upgrades.
        playerStats.getWeapon().AddComponent<BouncyUpgrade>();
    }
}

public class Piercing : EquipmentUpgrades
{
    public Piercing(int cost)
    {
        description.Add("Piercing Bullet!");
        description.Add("");
        description.Add("More Bang For Your Buck!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        playerStats.getWeapon().AddComponent<PiercingUpgrade>();
    }
}

public class InvulDodge : EquipmentUpgrades
{
    public InvulDodge(int cost)
    {
        description.Add("Invulnerable Dash!");
        description.Add("");
        description.Add("Dash Through Bullets!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Attached to the player object rather than to the weapon.
        playerStats.player.AddComponent<InvulDash>();
    }
}

public class Thornmail : EquipmentUpgrades
{
    public Thornmail(int cost)
    {
        description.Add("Thornmail!");
        description.Add("");
        description.Add("Stop Hitting Yourself!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        playerStats.player.AddComponent<ThornmailUpgrade>();
    }
}

public class BulletDisintegrate : EquipmentUpgrades
{
    public BulletDisintegrate(int cost)
    {
        description.Add("Lazer Sword!");
        description.Add("");
        description.Add("Bullet Disintegration!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Goes on the weapon's first child, not its root, so the weapon must have at least one
        // child or GetChild(0) throws.
        playerStats.getWeapon().transform.GetChild(0).gameObject.AddComponent<BulletDisintegrationUpgrade>();
    }
}

public class KnifePoison : EquipmentUpgrades
{
    public KnifePoison(int cost)
    {
        description.Add("Poison Sword!");
        description.Add("");
        description.Add("Make Your Enemies Suffer Slowly While You Hide Behind A Wall!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        playerStats.getWeapon().transform.GetChild(0).gameObject.AddComponent<KnifePoisonUpgrade>();
    }
}

public class ExplosionAura : EquipmentUpgrades
{
    /// <summary>
    /// These defaults equal the constructor's optional parameters, which overwrite them in every
    /// case.
    /// </summary>
    public float addedExplosionTime = 2f;
    public float addedRadius = 2.5f;
    public float addedForce = 0.05f;


    public ExplosionAura(int cost, float explosionTime = 2f, float radius = 2.5f, float force = 0.05f)
    {
        addedExplosionTime = explosionTime;
        addedRadius = radius;
        addedForce = force;
        description.Add("Repellent Aura");
        description.Add("");
        description.Add("Blow Back Enemy Bullets!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Get-or-add keeps one aura component: a second purchase reuses it and replaces radius,
        // time and force with this instance's values rather than adding to them.
        if(playerStats.player.GetComponent<ExplosionAuraUpgrade>() == null)
            playerStats.player.AddComponent<ExplosionAuraUpgrade>();
        playerStats.player.GetComponent<ExplosionAuraUpgrade>().radius = addedRadius;
        playerStats.player.GetComponent<ExplosionAuraUpgrade>().explosionTime = addedExplosionTime;
        playerStats.player.GetComponent<ExplosionAuraUpgrade>().force = addedForce;

        if(playerStats.player.GetComponent<AddRepellantAura>() == null)
            playerStats.player.AddComponent<AddRepellantAura>();
        // The aura object and range are copied from the AddRepellantAura template on
        // upgradesHolder, which must carry that component or the property access fails on null.
        playerStats.player.GetComponent<AddRepellantAura>().aura =  playerStats.upgradesHolder.GetComponent<AddRepellantAura>().aura;
        playerStats.player.GetComponent<AddRepellantAura>().range = playerStats.upgradesHolder.GetComponent<AddRepellantAura>().range;
    }
}

public class PoisonAura : EquipmentUpgrades
{
    private float addedDamage;
    private float addedRange;
    private float addedTickSpeed;

    public PoisonAura(int cost, float damage = 5f, float range = 5f, float tickSpeed = 0.5f)
    {
        addedDamage = damage;
        addedRange = range;
        addedTickSpeed = tickSpeed;
        description.Add("Poison Aura");
        description.Add("");
        description.Add("Doesn't Actually Apply Poison But Still Damages Enemies!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // Same get-or-add rule as ExplosionAura: a later purchase replaces radius, damage and tick
        // time.
        if(playerStats.player.GetComponent<PoisonAuraUpgrade>() == null)
            playerStats.player.AddComponent<PoisonAuraUpgrade>();
        playerStats.player.GetComponent<PoisonAuraUpgrade>().radius = addedRange;
        playerStats.player.GetComponent<PoisonAuraUpgrade>().damage = addedDamage;
        playerStats.player.GetComponent<PoisonAuraUpgrade>().tickTime = addedTickSpeed;

        if(playerStats.player.GetComponent<AddDamageAura>() == null)
            playerStats.player.AddComponent<AddDamageAura>();
        // The damage aura template likewise comes from the AddDamageAura component on
        // upgradesHolder.
        playerStats.player.GetComponent<AddDamageAura>().aura =  playerStats.upgradesHolder.GetComponent<AddDamageAura>().aura;
        playerStats.player.GetComponent<AddDamageAura>().range = playerStats.upgradesHolder.GetComponent<AddDamageAura>().range;
    }
}

public class CreepWalk : EquipmentUpgrades
{
    private float addedDamage;
    private float addedLifespan;

    public CreepWalk(int cost, float damage = 10f, float lifespan = 3f)
    {
        addedDamage = damage;
        addedLifespan = lifespan;
        description.Add("Poison Trail!");
        description.Add("");
        description.Add("Your Feet Are Poisonous!");
        description.Add("");
        description.Add("Batteries: " + cost.ToString());
    }

    public override void upgrade()
    {
        // The template is assigned only on first attachment; the new component's Start, which
        // begins spawning, runs after this call returns, so creep is set before the first spawn.
        if(playerStats.player.GetComponent<WalkingCreepUpgrade>() == null)
        {
            playerStats.player.AddComponent<WalkingCreepUpgrade>();
            playerStats.player.GetComponent<WalkingCreepUpgrade>().creep = playerStats.upgradesHolder.GetComponent<WalkingCreepUpgrade>().creep;
        }
        // creep holds the same object the holder references, not a copy, so these writes change
        // the template every later Instantiate clones; creep already spawned keep their old
        // values.
        playerStats.player.GetComponent<WalkingCreepUpgrade>().creep.GetComponent<CreepBehavior>().damage = addedDamage;
        playerStats.player.GetComponent<WalkingCreepUpgrade>().creep.GetComponent<CreepBehavior>().lifespan = addedLifespan;
    }
}
