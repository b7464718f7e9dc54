using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs 5, 6, 7, 9 and 10: moving, the pistol, the knife, getting hurt and loot. With seed 1 the
// room right of the start holds a grunt, a bouncy and an electric (layoutOneWave).
public class FightTests
{
    const string KnifeRun = "click StartGame\nclick startKnife\nframes 160\nhold D\nframes 160\nrelease D\n";
    internal const string PistolRun = "click StartGame\nclick startPistol\nframes 160\nhold D\nframes 160\nrelease D\n";

    // What a player types on what the screen shows: "#aim NAME" points at it, "#chase [NAME]" walks
    // to it (or stops), "#enter" into a room beside the start. The others arrange a state: "#kill
    // [NAME]", "#hurt N", "#hit N", "#poison" (as a bouncy poisons), "#away NAME" (out of the room).
    internal static string Act(string marker)
    {
        string[] words = marker.Substring(1).Split(' ');
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "aim" when target != null:
                Vector3 s = Camera.main.WorldToScreenPoint(target.transform.position);
                return "mouse " + (int)s.x + " " + (int)s.y;
            case "chase":
                Vector3 d = target == null ? Vector3.zero : target.transform.position - PlayerStats.playerStats.player.transform.position;
                return Keys(d.x, "D", "A") + Keys(d.y, "W", "S");
            case "kill":
                foreach (EntityStats e in Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>().Where(e => target == null || e.gameObject == target))
                {
                    e.DealDamage(1000);
                }
                break;
            case "hurt":
                PlayerStats.playerStats.DirectDamage(float.Parse(words[1]));
                break;
            case "poison":
                PlayerPoison poison = PlayerStats.playerStats.player.AddComponent<PlayerPoison>();
                poison.length = 2;
                poison.tickDelay = 0.5f;
                poison.strength = 3;
                break;
            case "enter":
                RoomStats r = RoomStats.roomStats;
                int side = new[] { (0, 1), (1, 0), (0, -1), (-1, 0) }.ToList().FindIndex(o => r.getRoom(r.currX + o.Item1, r.currY + o.Item2)?.roomType == Room.type.NORMAL);
                return "hold " + "WDSA"[side] + "\nframes 160\nrelease " + "WDSA"[side] + "\n";
            case "away":
                target.transform.position = new Vector3(50, 0);
                break;
            case "hit":
                PlayerStats.playerStats.DealDamage(float.Parse(words[1]), null);
                break;
        }
        return "";
    }

    static string Keys(float d, string plus, string minus)
    {
        return d > 0.3f ? "hold " + plus + "\nrelease " + minus + "\n" : d < -0.3f ? "hold " + minus + "\nrelease " + plus + "\n" : "release " + plus + "\nrelease " + minus + "\n";
    }

    internal static string Times(int n, string commands) => string.Concat(Enumerable.Repeat(commands, n));

    [Fact]
    public void MovingWalksDashesIsStoppedByWallsAndTheCameraFollows()
    {
        string[] s = Play.Run("click StartGame\nclick startKnife\nmouse 1200 540\nframes 100\nscreen\nhold W\nhold A\nframes 50\nscreen\nframes 150\nscreen\n"
            + "release W\nrelease A\nhold D\nhold Mouse1\nframes 6\nscreen\nframes 20\nscreen\nframes 10\nscreen\n").Split("> screen");
        Assert.Contains("camera Main Camera at (0.74, 0)", s[1]);
        Assert.Contains("camera MinimapCamera at (0, 0) size 80", s[1]);
        Assert.Contains("object Player [Player] at (-2.12, 2.12)", s[2]);
        Assert.Contains("sound Walk", s[1]);
        Assert.Contains("object Player [Player] at (-8.06, 8.06)", s[3]);
        Assert.Contains("camera Main Camera at (-1.11, 5)", s[3]);
        Assert.Contains("object Player [Player] at (-4.46, 8.06)", s[4]);
        Assert.Single(Regex.Matches(s[3] + s[4], "sound Woosh"));
        Assert.Contains("sound Woosh", s[5]);
    }

    [Fact]
    public void PistolAimsFiresCountsItsAmmoKillsAndReloads()
    {
        string output = Play.Run(PistolRun + "hold Mouse0\n" + Times(12, "#aim grunt\nframes 5\n") + "release Mouse0\nscreen\npress R\nframes 5\nscreen\nframes 75\nscreen\n", 1, Act);
        string[] s = output.Split("> screen");
        Assert.Equal(4, Regex.Matches(s[0], "sound Gunshot").Count);
        Assert.Contains("sound EnemyDeath", s[0]);
        Assert.DoesNotContain("object grunt", s[1]);
        Assert.Contains("text activeAmmoText at (0, 0): II....", s[1]);
        Assert.Contains("sound Reload", s[1]);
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
        Assert.DoesNotContain("sound Reload", s[0]);
        Assert.DoesNotContain("camera Main Camera at (1.11, 0)", s[1]);
        Assert.Matches(@"object bullet\(Clone\) \[BulletFire\] at \(1\d\.", s[2]);
        Assert.DoesNotContain("object bullet", s[3]);
        Assert.Contains("camera Main Camera at (1.11, 0)", s[3]);
        Assert.DoesNotContain("object bullet", s[4]);
        Assert.Equal(4, Regex.Matches(s[4], "sound Gunshot").Count);
        Assert.EndsWith("sound Reload volume 0.6", s[4].Trim());
        Assert.Contains("text activeAmmoText at (0, 0): ......", s[5]);
        Assert.Contains("slider ReloadSlider", s[5]);
        Assert.Contains("text activeAmmoText at (0, 0): IIIII.", s[6]);
    }

    [Fact]
    public void KnifePointsAtThePointerAndStabsAnEnemyToDeath()
    {
        string output = Play.Run(KnifeRun + "mouse 0 540\nframes 5\nscreen\nmouse 1920 540\nframes 5\nscreen\n" + Times(15, "#chase grunt\n#aim grunt\nframes 6\nmouse 960 0\nframes 3\n") + "screen\n", 1, Act);
        string[] s = output.Split("> screen");
        Assert.Contains("object Blade [Weapon] at (-7.02, ", s[1]);
        Assert.Contains("object Blade [Weapon] at (-5.22, ", s[2]);
        Assert.Equal(3, Regex.Matches(s[2], "sound Stab").Count);
        Assert.Contains("sound EnemyDeath", s[2]);
        Assert.DoesNotContain("object grunt", s[3]);
    }

    [Fact]
    public void LootDropsFromTheDeadAndDriftsToThePlayerAfterTwoSeconds()
    {
        string[] s = Play.Run(KnifeRun + "#kill\nframes 95\nscreen\nframes 160\nscreen\n", 1, Act).Split("> screen");
        Assert.Equal(6, Regex.Matches(s[1], "object coin").Count);
        Assert.Contains("object battery", s[1]);
        Assert.Contains("text coinText at (0, 0): 0", s[1]);
        Assert.Contains("sound Coin", s[1]);
        Assert.Contains("text coinText at (0, 0): 6", s[2]);
        Assert.Contains("text batteryText at (0, 0): 1", s[2]);
        Assert.DoesNotContain("Consumables", s[2]);
    }

    [Fact]
    public void AShotTakesHealthLessArmourAndDeathShowsTheDeathMenuThatRestartsOrLeaves()
    {
        string[] s = Play.Run(KnifeRun + "frames 100\nscreen\n#hurt 90\nframes 150\nscreen\nclick restart\nframes 5\nscreen\n#hurt 100\nframes 1\nscreen\nclick mainMenu\nframes 2\nscreen\n", 1, Act).Split("> screen");
        Assert.Contains("sound Ouch", s[0]);
        Assert.Contains("text healthText at (0, 0): 93/100", s[1]);
        Assert.Contains("slider healthSlider: 0.93", s[1]);
        Assert.Contains("scene 2 timeScale 0", s[2]);
        Assert.Contains("text healthText at (0, 0): 0/100", s[2]);
        Assert.Contains("panel deathMenu", s[2]);
        Assert.DoesNotContain("object Player", s[2]);
        Assert.Contains("scene 2 timeScale 1", s[3]);
        Assert.Contains("text healthText at (0, 0): 100/100", s[3]);
        Assert.Contains("object Player", s[3]);
        Assert.DoesNotContain("deathMenu", s[3]);
        Assert.Contains("panel deathMenu", s[4]);
        Assert.Contains("scene 0 timeScale 1", s[5]);
        Assert.DoesNotContain("UI Overlay", s[5]);
    }

    [Fact]
    public void InvulnerabilityLastsITimeAndPoisonTicksThroughItWithoutArmour()
    {
        string[] s = Play.Run("click StartGame\nclick startKnife\nframes 100\n#hit 10\n#hit 10\nframes 45\n#hit 10\nscreen\nframes 10\n#hit 10\nscreen\n#poison\nframes 110\nscreen\nframes 50\nscreen\n", 1, Act).Split("> screen");
        Assert.Contains("text healthText at (0, 0): 93/100", s[1]);
        Assert.Contains("text healthText at (0, 0): 86/100", s[2]);
        Assert.Contains("text healthText at (0, 0): 71/100", s[3]);
        Assert.Contains("text healthText at (0, 0): 71/100", s[4]);
    }
}
