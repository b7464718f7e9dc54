/*
 * Exercises the weapon, boots and armour trees of the upgrade menu and the coin shop in seed 6
 * runs, reading stats, node images and descriptions from the printed screens. Several tests pass
 * their own arrange callback that samples live game state before handing each arrange line on to
 * Play.Act. They use arrange look, which Act has no case for, just to take a sample between
 * frames. At parses an object's printed position so distances can be compared, and some final
 * checks read PlayerStats directly after Run has returned.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    /// <summary>
    /// Each starts a run with its weapon and waits 150 frames in the start room.
    /// </summary>
    const string Pistol = "click StartGame\nclick startPistol\nframes 150\n", Knife = "click StartGame\nclick startKnife\nframes 150\n";

    // Where `screen` printed the object NAME.
    static Vector2 At(string screen, string name)
    {
        // Takes the first printed line of the form object NAME [tag] at (x, y) and splits out x
        // and y; a name not on the screen throws at the [1] index.
        string[] at = screen.Split("object " + name + " [")[1].Split("at (")[1].Split(')')[0].Split(", ");
        // Invariant culture so the dot in the printed numbers parses whatever the machine's
        // locale.
        return new Vector2(float.Parse(at[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(at[1], System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void AClickBuysTheNextUpgradeWhenTheBatteriesCoverItAndAHoverShowsItsDescription()
    {
        string output = Play.Run(Pistol + "press E\nhover WEAPON1\nclick WEAPON\nscreen\narrange batteries 4\n"
            + "click WEAPON\nclick BOOTS\nclick ARMOR\nclick WEAPON\nhover WEAPON2\nscreen\nleave WEAPON2\nclick upgrade\nclick upgrade\nscreen\n"
            + "arrange batteries 10\n" + Play.Times(10, "click upgrade\n") + "screen\n", 6);
        string[] screens = output.Split("> screen");
        // With no batteries the first WEAPON click buys nothing, while hovering shows node 1's
        // description and its cost of 1.
        Assert.Contains("text batteryText at (0, 0): 0", screens[1]);
        Assert.Contains("image WEAPON1 at (0, 0): emptyNode", screens[1]);
        Assert.Contains("text descriptionText at (0, 0): Damage Up! |  | Add 5 Damage! |  | Batteries: 1", screens[1]);
        // Of the 4 batteries, WEAPON1, BOOTS1 and ARMOR1 take 1 each; the remaining 1 cannot pay
        // WEAPON2's 2, so that node stays empty.
        Assert.Contains("text batteryText at (0, 0): 1", screens[2]);
        Assert.Contains("image WEAPON1 at (0, 0): filledNode", screens[2]);
        Assert.Contains("image WEAPON2 at (0, 0): emptyNode", screens[2]);
        Assert.Contains("image BOOTS1 at (0, 0): filledNode", screens[2]);
        Assert.Contains("image ARMOR1 at (0, 0): filledNode", screens[2]);
        // The three buys show as damage 15, speed 3.5 (3 before, as in the level menu test) and
        // 120 maximum health.
        Assert.Contains("text damageStatText at (0, 0): 15", screens[2]);
        Assert.Contains("text speedStatText at (0, 0): 3.5", screens[2]);
        Assert.Contains("text healthText at (0, 0): 120/120", screens[2]);
        Assert.Contains("text descriptionText at (0, 0): Damage Up! |  | Add 10 Damage! |  | Batteries: 2", screens[2]);
        // Leaving the node hides the description; of two upgrade clicks with 1 battery only the
        // first fills a bar node.
        Assert.DoesNotContain("descriptionPanel", screens[3]);
        Assert.Contains("image barNode1 at (0, 0): filledNode", screens[3]);
        Assert.Contains("image barNode2 at (0, 0): emptyNode", screens[3]);
        Assert.Contains("text batteryText at (0, 0): 0", screens[3]);
        Assert.Contains("image barNode10 at (0, 0): filledNode", screens[4]);
        // Ten clicks with 10 batteries fill the bar up to node 10 and leave 1 battery, read from
        // the static PlayerStats after the run.
        Assert.Equal(1, PlayerStats.playerStats.batteries);
    }

    [Fact]
    public void ShopSellsHealthBatteriesAndAWanderingShootyBotForCoinsOnlyWhenTheyCoverTheCost()
    {
        // Both purchases fail with no coins; hurt 50 and 20 coins then set up the next screen.
        string output = Play.Run(Pistol + "hold W\nframes 40\nrelease W\nclick buyHealth\nclick spawnShootyBot\narrange hurt 50\narrange coins 20\nscreen\n"
            + "click buyHealth\nclick buyBatteries\nclick spawnShootyBot\nclick buyBatteries\nframes 1\nscreen\nframes 100\nscreen\n", 6);
        string[] screens = output.Split("> screen");
        Assert.Contains("text healthText at (0, 0): 50/100", screens[1]);
        Assert.Contains("text coinText at (0, 0): 20", screens[1]);
        Assert.DoesNotContain("shootyBot", screens[1]);
        // Health, batteries and the bot use up all 20 coins, so the second battery purchase fails
        // and batteries stay at 1.
        Assert.Contains("text healthText at (0, 0): 70/100", screens[2]);
        Assert.Contains("text batteryText at (0, 0): 1", screens[2]);
        Assert.Contains("text coinText at (0, 0): 0", screens[2]);
        // The bot's printed line, position included, must be gone 100 frames later while a
        // shootyBot still exists, so it has moved.
        string bot = screens[2].Split('\n').Single(l => l.StartsWith("object shootyBot"));
        Assert.DoesNotContain(bot, screens[3]);
        Assert.Contains("object shootyBot(Clone)", screens[3]);
    }

    [Fact]
    public void KnifeWeaponTreeLengthensThePoisonBladeThatEatsEnemyBullets()
    {
        // The largest number of Poison components seen on any one object at any sample.
        int poisons = 0;
        // Moves the pointer round the four corners and four edge midpoints, one frame each, then
        // samples and prints a screen.
        string sweep = "mouse 0 0\nframes 1\nmouse 960 0\nframes 1\nmouse 1920 0\nframes 1\nmouse 1920 540\nframes 1\n"
            + "mouse 1920 1080\nframes 1\nmouse 960 1080\nframes 1\nmouse 0 1080\nframes 1\nmouse 0 540\nframes 1\narrange look\nscreen\n";
        // 22 batteries pay for seven weapon nodes; after walking left 148 frames, arrange health
        // 100 sets every EntityStats' health to 100 so targets outlast the thirty sweeps.
        string output = Play.Run(Knife + "screen\npress E\nframes 1\narrange batteries 22\n" + Play.Times(7, "click WEAPON\n") + "hover BOOTS3\nscreen\nhover ARMOR3\nscreen\nhover WEAPON2\nscreen\n"
            + "leave WEAPON2\npress E\nhold A\nframes 148\nrelease A\narrange health 100\n" + Play.Times(30, sweep), 6, what =>
            {
                poisons = Object.FindObjectsOfType(typeof(Poison)).Cast<Poison>().GroupBy(p => p.gameObject).Select(g => g.Count()).Append(poisons).Max();
                return Play.Act(what);
            });
        string[] screens = output.Split("> screen");
        // Before the upgrades the blade sits 0.5 to 1.5 from the player; after the length upgrade
        // it sits 6 to 7.5 away.
        Assert.InRange((At(screens[1], "Blade") - At(screens[1], "Player")).magnitude, 0.5f, 1.5f);
        Assert.Contains("text descriptionText at (0, 0): Dash Speed Up! |  | Add 1 Speed! |  | Batteries: 3", screens[2]);
        Assert.Contains("text descriptionText at (0, 0): Repellent Aura |  | Blow Back Enemy Bullets! |  | Batteries: 4", screens[3]);
        Assert.InRange((At(screens[4], "Blade") - At(screens[4], "Player")).magnitude, 6, 7.5f);
        Assert.Contains("text descriptionText at (0, 0): Length Up! |  | Longer Sword! |  | Batteries: 2", screens[4]);
        Assert.Contains("text damageStatText at (0, 0): 30", screens[4]);
        Assert.Contains("sound Stab", output);
        // Stabbing never stacks a second Poison on one object.
        Assert.Equal(1, poisons);
        Assert.Contains(screens.Skip(5), s => s.Contains("object enemyBullet"));
        // Enemy bullets appear in the sweep screens, yet no hit lands and health ends at 100 of
        // 100.
        Assert.DoesNotContain("sound Ouch", output);
        Assert.Contains("text healthText at (0, 0): 100/100", screens.Last());
    }

    [Fact]
    public void PistolWeaponTreeEndsAtItsTenthUpgradeWithFivePiercingBouncingBulletsAShot()
    {
        // 40 batteries over eleven clicks: the ten nodes cost 37, leaving 3, and the eleventh
        // click buys nothing.
        string output = Play.Run(Pistol + "press E\nframes 1\narrange batteries 40\n" + Play.Times(11, "click WEAPON\n") + "screen\npress E\n"
            + "hold A\nframes 148\nrelease A\narrange aim\nframes 1\narrange aim\npress Mouse0\nframes 100\nscreen\npress E\nscreen\n", 6);
        string[] screens = output.Split("> screen");
        Assert.Contains("text batteryText at (0, 0): 3", screens[1]);
        Assert.Contains("image WEAPON10 at (0, 0): filledNode", screens[1]);
        Assert.Contains("text damageStatText at (0, 0): 25", screens[1]);
        Assert.Contains("text reloadStatText at (0, 0): 0.5", screens[1]);
        Assert.Contains("text fireRateText at (0, 0): 0", screens[1]);
        Assert.Contains("text maxAmmoText at (0, 0): " + new string('I', 16), screens[1]);
        // A single press fires one shot in the whole run, and that shot prints five bullets.
        Assert.Single(output.Split("sound Gunshot").Skip(1));
        Assert.Equal(5, screens[2].Split("object bullet(Clone)").Length - 1);
        Assert.Contains("sound EnemyDeath", screens[1]);
        Assert.Contains("text fireRateText at (0, 0): 1", screens[3]);
        Assert.Contains("text rangeStatText at (0, 0): 6", screens[3]);
        Assert.Equal(0, PlayerStats.playerStats.pistol.GetComponent<WeaponStats>().accuracy);
    }

    [Fact]
    public void BootsTreeSpeedsTheWalkAndTheDashMakesTheDashInvulnerableAndLaysAPoisonTrail()
    {
        bool invulnerable = false;
        string output = Play.Run(Pistol + "press E\nframes 1\narrange batteries 21\n" + Play.Times(5, "click BOOTS\n") + "screen\npress E\n"
            + "hold S\nframes 1\npress Mouse1\narrange look\nframes 10\nrelease S\nscreen\npress E\nframes 1\nclick BOOTS\nclick BOOTS\npress E\nhold D\nframes 20\n"
            + "release D\nscreen\nhold W\nframes 100\nrelease W\nhold A\nframes 200\nrelease A\nhold W\nframes 60\nrelease W\nhold D\nframes 60\nscreen\n", 6, what =>
            {
                // Records whether invuln was ever true at a sample, including the one taken right
                // after the dash starts.
                invulnerable |= PlayerStats.playerStats.invuln;
                return Play.Act(what);
            });
        string[] screens = output.Split("> screen");
        // Five boots nodes bought from 21 batteries bring speed to 5.
        Assert.Contains("text speedStatText at (0, 0): 5", screens[1]);
        Assert.True(invulnerable);
        // A dash down from the start leaves the player's y between -8 and -7.
        Assert.InRange(At(screens[2], "Player").y, -8, -7);
        // After two more boots nodes and 20 frames of walking right, seven creep clones are on
        // screen.
        Assert.Equal(7, screens[3].Split("object creep(Clone)").Length - 1);
        Assert.Contains("sound EnemyDeath", screens[3]);
        Assert.Contains("object coin(Clone)", screens[4]);
        // No gunshot sounds in the whole run, so the pistol caused none of the deaths.
        Assert.DoesNotContain("Gunshot", output);
    }

    [Fact]
    public void ArmorTreeAddsHealthAndArmourARepellentAuraThatBlowsBackBulletsAndAPoisonAuraThatHurts()
    {
        System.Collections.Generic.Dictionary<GameObject, Vector2> bullets = new System.Collections.Generic.Dictionary<GameObject, Vector2>();
        bool blownBack = false, hurt = false;
        string output = Play.Run(Pistol + "press E\nframes 1\narrange batteries 27\n" + Play.Times(8, "click ARMOR\n") + "screen\npress E\n"
            + "hold A\nframes 148\nrelease A\n" + Play.Times(250, "arrange look\nframes 1\n") + "screen\n", 6, what =>
            {
                // Compares each enemy bullet's velocity with the one stored at the previous
                // sample.
                foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("EnemyFire"))
                {
                    Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity, away = bullet.transform.position - PlayerStats.playerStats.player.transform.position;
                    // Blown back means the stored velocity pointed toward the player (negative dot
                    // with the player-to-bullet vector) and the current one points away.
                    blownBack |= bullets.TryGetValue(bullet, out Vector2 before) && Vector2.Dot(before, away) < 0 && Vector2.Dot(velocity, away) > 0;
                    bullets[bullet] = velocity;
                }
                // Set once any EntityStats is below its maximum health, in a run with no gunshot.
                hurt |= Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>().Any(e => e.health < e.maxHealth);
                return Play.Act(what);
            });
        string[] screens = output.Split("> screen");
        // Eight armour nodes bought from 27 batteries raise health to 300 and armour to 25.
        Assert.Contains("text healthText at (0, 0): 300/300", screens[1]);
        Assert.Contains("text armorStatText at (0, 0): 25", screens[1]);
        // Both auras are printed at exactly the player's position.
        Assert.Equal(At(screens[2], "Player"), At(screens[2], "repellentAura(Clone)"));
        Assert.Equal(At(screens[2], "Player"), At(screens[2], "poisonAura(Clone)"));
        Assert.DoesNotContain("Gunshot", output);
        Assert.True(hurt);
        Assert.True(blownBack);
    }
}
