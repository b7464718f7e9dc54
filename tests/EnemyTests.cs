using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static FightTests;

// The enemies. With seed 1 the room above the start holds a grunt, a shotgunner and a mage,
// then a bouncy, an electric and a spawner bringing a grunt (layoutTwoWaves).
public class EnemyTests
{
    /// <summary>
    /// Walks from the start into the room above: 160 frames for the intro, then 160 frames holding
    /// W.
    /// </summary>
    const string UpRun = "click StartGame\nclick startPistol\nframes 160\nhold W\nframes 160\nrelease W\n";

    [Fact]
    public void EnemiesWanderAndShootAimedSpreadAndChargedShots()
    {
        // Splitting on "> screen" leaves the text before the first screen at index 0, so s[k] is
        // the k-th screen.
        string[] s = Play.Run(UpRun + Play.Times(12, "frames 10\nscreen\n")).Split("> screen");
        // These lines carry each enemy's position, so their absence from the last screen shows
        // both have moved.
        string mage = Regex.Match(s[1], "object mage .*").Value, grunt = Regex.Match(s[1], "object grunt .*").Value;
        Assert.DoesNotContain(mage, s[12]);
        Assert.DoesNotContain(grunt, s[12]);
        // An exact match, so it holds only for seed 1 and these frame counts.
        Assert.Contains("object Scope [Scope] at (-0.75, 5.71) screen (999, 1696) line (-1.14, 5.68, -1.00) to (-0.06, -5.22, -1.00)", s[3]);
        Assert.Contains("sound Twang", s[5]);
        Assert.DoesNotContain("Scope", s[6]);
        Assert.Single(Regex.Matches(s[6], "object mageBall"));
        Assert.Single(Regex.Matches(s[6], "object enemyBullet"));
        // Six enemy bullets on screen at once after 120 frames of shooting.
        Assert.Equal(6, Regex.Matches(s[11], "object enemyBullet").Count);
    }

    [Fact]
    public void AWaveEndsOnItsLastKillAndItsSpawnerBringsAGruntAfterItsDelay()
    {
        // Killing the grunt and shotgunner leaves the mage, so the first wave stays open. Only the
        // mage's death brings the second wave. The spawner's grunt is still absent after 96 frames
        // and present by 106.
        string output = Play.Run(UpRun + "arrange kill grunt\narrange kill shotgunner\nframes 1\nscreen\narrange kill mage\nframes 1\nscreen\nframes 95\nscreen\nframes 10\nscreen\narrange kill\nframes 2\nscreen\n", 1);
        string[] s = output.Split("> screen");
        Assert.Contains("object mage", s[1]);
        Assert.DoesNotContain("object bouncy", s[1]);
        Assert.Contains("object bouncy", s[2]);
        Assert.Contains("object electric", s[2]);
        Assert.DoesNotContain("object grunt", s[3]);
        Assert.Contains("object grunt(Clone) [Enemy]", s[4]);
        Assert.Contains("sprite doorClosed", s[4]);
        Assert.Contains("sprite doorOpen", s[5]);
    }

    [Fact]
    public void ABouncyPoisonsAndAnElectricShocksOnTouch()
    {
        // Re-aims the chase every 5 frames, 100 frames per enemy. Health falls 100 to 92 from the
        // bouncy, then to 62 from the electric.
        string output = Play.Run(PistolRun + "arrange kill grunt\n" + Play.Times(20, "arrange chase bouncy\nframes 5\n") + "screen\narrange kill bouncy\n" + Play.Times(60, "arrange chase electric\nframes 5\n") + "screen\n", 1);
        string[] s = output.Split("> screen");
        Assert.Equal(2, Regex.Matches(s[0], "sound Ouch").Count);
        Assert.Contains("text healthText at (0, 0): 92/100", s[1]);
        Assert.Contains("text healthText at (0, 0): 62/100", s[2]);
    }

    [Fact]
    public void TheMonkeyBossJumpsShakesTheCameraFillsItsBarAndSpawnsMinionsAndTheNextLevelsEnemiesAreStronger()
    {
        // Holding A walks through rooms while each `arrange kill` clears them. Seed 48 brings the
        // monkey boss.
        string output = Play.Run("click StartGame\nclick startKnife\nframes 160\nhold A\nframes 150\narrange kill\nframes 300\narrange kill\nframes 300\narrange kill\nframes 2\nrelease A\nscreen\n"
            + "frames 90\nscreen\nframes 86\nscreen\n" + Play.Times(40, "arrange chase monkey\narrange aim monkey\nframes 6\nmouse 960 0\nframes 3\n") + "arrange chase\nscreen\narrange kill\nframes 50\nscreen\n"
            + Play.Times(60, "arrange chase portal(Clone)\nframes 5\n") + "arrange chase\nscreen\nframes 150\narrange enter\nframes 100\nscreen\n", 48);
        string[] s = output.Split("> screen");
        Assert.Contains("sound Roar", s[0]);
        Assert.Contains("panel bossBar", s[1]);
        Assert.Contains("slider bossHealthSlider: 1", s[1]);
        Assert.Contains("object monkey [Enemy] at (0, 5)", s[1]);
        Assert.DoesNotContain("object monkey [Enemy] at (0, 5)", s[2]);
        Assert.DoesNotContain("camera Main Camera at (1.11, -1.67)", s[2]);
        Assert.Contains("camera Main Camera at (1.11, -1.67)", s[3]);
        Assert.Contains("object bouncy(Clone) [Enemy]", s[3]);
        Assert.Contains("sound Stab", s[3]);
        Assert.Contains("slider bossHealthSlider: 0.55", s[4]);
        Assert.Contains("object portal(Clone)", s[5]);
        Assert.DoesNotContain("bossBar", s[5]);
        Assert.Contains("scene 3", s[6]);
        // Runs after the run has ended and reads the objects left in scene 3, the next level.
        Assert.All(Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>(), e => Assert.Equal(e.name.StartsWith("shotgunner") ? 60 : 45, e.maxHealth));
        Assert.All(Object.FindObjectsOfType(typeof(EnemyBulletBehavior)).Cast<EnemyBulletBehavior>(), b => Assert.Equal(12, b.damage));
        Assert.NotEmpty(Object.FindObjectsOfType(typeof(EnemyBulletBehavior)));
    }

    [Fact]
    public void AnEnemyOutsideTheRoomIsRemovedAtItsNextCheck()
    {
        // `away` puts the mage at (50, 0). After 470 frames it is still there, and it is gone by
        // 500, so the room check falls in between.
        string[] s = Play.Run(UpRun + "arrange away mage\nframes 470\nscreen\nframes 30\nscreen\n", 1).Split("> screen");
        Assert.Contains("object mage [Enemy] at (48.58, ", s[1]);
        Assert.DoesNotContain("object mage", s[2]);
        Assert.Contains("object grunt", s[2]);
    }
}
