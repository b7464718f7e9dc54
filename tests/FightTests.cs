/*
 * Drives a seeded game through Play.Run with typed scripts and checks the printed screens for
 * walking, dashing, pistol and knife fights, loot pick-up, damage, poison and the death menu. Each
 * test splits the output on "> screen", so index 0 holds everything before the first screen
 * command and index n holds the nth screen's printout plus whatever the following commands printed
 * before the next one. Most tests pass seed 1 and start with KnifeRun or PistolRun, which walk
 * into the room to the right of the start. Arrange lines then aim, chase or set state between
 * frames.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Moving, the pistol, the knife, getting hurt and loot. With seed 1 the
// room right of the start holds a grunt, a bouncy and an electric (layoutOneWave).
public class FightTests
{
    /// <summary>
    /// Starts a knife run, waits 160 frames, then holds D for 160 frames to walk into the room
    /// right of the start.
    /// </summary>
    const string KnifeRun = "click StartGame\nclick startKnife\nframes 160\nhold D\nframes 160\nrelease D\n";
    /// <summary>
    /// The pistol twin of KnifeRun.
    /// </summary>
    internal const string PistolRun = "click StartGame\nclick startPistol\nframes 160\nhold D\nframes 160\nrelease D\n";

    [Fact]
    public void MovingWalksDashesIsStoppedByWallsAndTheCameraFollows()
    {
        string[] s = Play.Run("click StartGame\nclick startKnife\nmouse 1200 540\nframes 100\nscreen\nhold W\nhold A\nframes 50\nscreen\nframes 150\nscreen\n"
            + "release W\nrelease A\nhold D\nhold Mouse1\nframes 6\nscreen\nframes 20\nscreen\nframes 10\nscreen\n").Split("> screen");
        Assert.Contains("camera Main Camera at (0.74, 0)", s[1]);
        Assert.Contains("camera MinimapCamera at (0, 0) size 80", s[1]);
        // Fifty frames of W and A move the player equally on both axes, to (-2.12, 2.12).
        Assert.Contains("object Player [Player] at (-2.12, 2.12)", s[2]);
        Assert.Contains("sound Walk", s[1]);
        // After 150 more frames the player is at (-8.06, 8.06), short of the 8.48 that four times
        // the first 50 frames' 2.12 would reach, so a wall has held it.
        Assert.Contains("object Player [Player] at (-8.06, 8.06)", s[3]);
        Assert.Contains("camera Main Camera at (-1.11, 5)", s[3]);
        // Six frames of dashing right carry x from -8.06 to -4.46, 3.6 units.
        Assert.Contains("object Player [Player] at (-4.46, 8.06)", s[4]);
        // With Mouse1 held, one dash sounds across the first 6 and 20 frames and another in the
        // next 10, so a held button dashes again.
        Assert.Single(Regex.Matches(s[3] + s[4], "sound Woosh"));
        Assert.Contains("sound Woosh", s[5]);
    }

    [Fact]
    public void PistolAimsFiresCountsItsAmmoKillsAndReloads()
    {
        string output = Play.Run(PistolRun + "hold Mouse0\n" + Play.Times(12, "arrange aim grunt\nframes 5\n") + "release Mouse0\nscreen\npress R\nframes 5\nscreen\nframes 75\nscreen\n", 1);
        string[] s = output.Split("> screen");
        // Holding the trigger over twelve 5-frame rounds fires only 4 shots before the grunt dies.
        Assert.Equal(4, Regex.Matches(s[0], "sound Gunshot").Count);
        Assert.Contains("sound EnemyDeath", s[0]);
        Assert.DoesNotContain("object grunt", s[1]);
        // Six rounds less the 4 fired leaves two bars.
        Assert.Contains("text activeAmmoText at (0, 0): II....", s[1]);
        Assert.Contains("sound Reload", s[1]);
        // The reload is still running 5 frames after R and has finished 80 frames after it.
        Assert.Contains("slider ReloadSlider", s[2]);
        Assert.DoesNotContain("slider ReloadSlider", s[3]);
        Assert.Contains("text activeAmmoText at (0, 0): IIIIII", s[3]);
    }

    [Fact]
    public void PistolReloadsOnAnEmptyClipNotOnAFullOneAndItsBulletsEndAtAWallOrTheirRange()
    {
        string output = Play.Run("click StartGame\nclick startPistol\nframes 100\nhold D\nframes 100\nrelease D\nmouse 1920 540\npress R\nframes 20\n"
            + "press Mouse0\nscreen\nframes 25\nscreen\nframes 30\nscreen\nmouse 1920 1080\nframes 20\npress Mouse0\nframes 25\nscreen\nhold Mouse0\nframes 80\nscreen\nframes 70\nscreen\n");
        string[] s = output.Split("> screen");
        // R on a full clip plays no reload sound.
        Assert.DoesNotContain("sound Reload", s[0]);
        Assert.DoesNotContain("camera Main Camera at (1.11, 0)", s[1]);
        // 25 frames after the shot the bullet is past x = 10; 30 frames later it is gone.
        Assert.Matches(@"object bullet\(Clone\) \[BulletFire\] at \(1\d\.", s[2]);
        Assert.DoesNotContain("object bullet", s[3]);
        Assert.Contains("camera Main Camera at (1.11, 0)", s[3]);
        Assert.DoesNotContain("object bullet", s[4]);
        // One shot, then one more, then four from the held trigger: 6 in all empty the clip, and
        // the reload starts without R, its sound the last thing printed.
        Assert.Equal(4, Regex.Matches(s[4], "sound Gunshot").Count);
        Assert.EndsWith("sound Reload volume 0.6", s[4].Trim());
        Assert.Contains("text activeAmmoText at (0, 0): ......", s[5]);
        Assert.Contains("slider ReloadSlider", s[5]);
        // After the reload the still-held trigger has already fired one of the refilled six.
        Assert.Contains("text activeAmmoText at (0, 0): IIIII.", s[6]);
    }

    [Fact]
    public void KnifePointsAtThePointerAndStabsAnEnemyToDeath()
    {
        // Each round chases and aims at the grunt, then flicks the pointer up so the blade swings
        // through it.
        string output = Play.Run(KnifeRun + "mouse 0 540\nframes 5\nscreen\nmouse 1920 540\nframes 5\nscreen\n" + Play.Times(15, "arrange chase grunt\narrange aim grunt\nframes 6\nmouse 960 0\nframes 3\n") + "screen\n", 1);
        string[] s = output.Split("> screen");
        // Pointing left and then right moves the blade's x from -7.02 to -5.22.
        Assert.Contains("object Blade [Weapon] at (-7.02, ", s[1]);
        Assert.Contains("object Blade [Weapon] at (-5.22, ", s[2]);
        Assert.Equal(3, Regex.Matches(s[2], "sound Stab").Count);
        Assert.Contains("sound EnemyDeath", s[2]);
        Assert.DoesNotContain("object grunt", s[3]);
    }

    [Fact]
    public void LootDropsFromTheDeadAndDriftsToThePlayerAfterTwoSeconds()
    {
        // arrange kill deals 1000 damage to every EntityStats, so the whole room dies at once and
        // drops its loot.
        string[] s = Play.Run(KnifeRun + "arrange kill\nframes 95\nscreen\nframes 160\nscreen\n", 1).Split("> screen");
        Assert.Equal(6, Regex.Matches(s[1], "object coin").Count);
        Assert.Contains("object battery", s[1]);
        // At 95 frames the six coins are still on the floor and uncounted; 160 frames later all
        // six are counted and batteries read 2.
        Assert.Contains("text coinText at (0, 0): 0", s[1]);
        Assert.Contains("sound Coin", s[1]);
        Assert.Contains("text coinText at (0, 0): 6", s[2]);
        Assert.Contains("text batteryText at (0, 0): 2", s[2]);
        Assert.DoesNotContain("Consumables", s[2]);
    }

    [Fact]
    public void AShotTakesHealthLessArmourAndDeathShowsTheDeathMenuThatRestartsOrLeaves()
    {
        string[] s = Play.Run(KnifeRun + "frames 100\nscreen\narrange hurt 90\nframes 150\nscreen\nclick restart\nframes 5\nscreen\narrange hurt 100\nframes 1\nscreen\nclick mainMenu\nframes 2\nscreen\n", 1).Split("> screen");
        // A hit lands during the first 100 frames, leaving 93 of 100.
        Assert.Contains("sound Ouch", s[0]);
        Assert.Contains("text healthText at (0, 0): 93/100", s[1]);
        Assert.Contains("slider healthSlider: 0.93", s[1]);
        // arrange hurt 90 takes the 93 down to 3; by the end of the 150 frames health reads 0 and
        // time is stopped under the death menu.
        Assert.Contains("scene 2 timeScale 0", s[2]);
        Assert.Contains("text healthText at (0, 0): 0/100", s[2]);
        Assert.Contains("panel deathMenu", s[2]);
        Assert.DoesNotContain("object Player", s[2]);
        // Restart reloads scene 2 with full health and time running again.
        Assert.Contains("scene 2 timeScale 1", s[3]);
        Assert.Contains("text healthText at (0, 0): 100/100", s[3]);
        Assert.Contains("object Player", s[3]);
        Assert.DoesNotContain("deathMenu", s[3]);
        // DirectDamage of 100 from full health brings the death menu back within one frame.
        Assert.Contains("panel deathMenu", s[4]);
        Assert.Contains("scene 0 timeScale 1", s[5]);
        Assert.DoesNotContain("UI Overlay", s[5]);
    }

    [Fact]
    public void InvulnerabilityLastsITimeAndPoisonTicksThroughItWithoutArmour()
    {
        // Of two back-to-back hits of 10 only the first lands, a third 45 frames later is also
        // ignored, and a fourth 10 frames after that lands.
        string[] s = Play.Run("click StartGame\nclick startKnife\nframes 100\narrange hit 10\narrange hit 10\nframes 45\narrange hit 10\nscreen\nframes 10\narrange hit 10\nscreen\narrange poison\nframes 110\nscreen\nframes 50\nscreen\n", 1).Split("> screen");
        // A hit of 10 costs 7 here, 100 to 93; the next landed hit brings it to 86.
        Assert.Contains("text healthText at (0, 0): 93/100", s[1]);
        Assert.Contains("text healthText at (0, 0): 86/100", s[2]);
        // Poison of strength 3 ticking every 0.5 over a length of 2 takes 15, five ticks of 3,
        // from 86 to 71 with no armour cut; once it ends health stays at 71.
        Assert.Contains("text healthText at (0, 0): 71/100", s[3]);
        Assert.Contains("text healthText at (0, 0): 71/100", s[4]);
    }
}
