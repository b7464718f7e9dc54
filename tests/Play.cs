using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on typed commands, as a player would, and returns what it printed.
static class Play
{
    // A line `arrange WHAT` runs arrange(WHAT) between frames (the scripts' public calls, or reading
    // what the screen shows); the commands that it returns, if any, are typed next.
    public static string Run(string commands, int seed = 1, Func<string, string> arrange = null) => Run(new Typed(Lines(commands, arrange ?? Act)), seed);

    /// <summary>
    /// Fails any test whose output mentions an exception, even when its asserts pass.
    /// </summary>
    public static string Run(TextReader commands, int seed = 1)
    {
        StringWriter output = new StringWriter();
        Program.Run(commands, output, seed);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    static IEnumerable<string> Lines(string commands, Func<string, string> arrange)
    {
        // RemoveEmptyEntries stops a trailing newline from adding an empty command.
        foreach (string line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            if (!line.StartsWith("arrange "))
            {
                yield return line;
                continue;
            }
            // Lazy, so `arrange` runs only once the reader reaches its line, after the earlier
            // commands have played. Its result is expanded again, and null adds nothing. 8 is the
            // length of "arrange ".
            foreach (string next in Lines(arrange(line.Substring(8)) ?? "", arrange))
            {
                yield return next;
            }
        }
    }

    // What a player types on what the screen shows: "aim [NAME]" points at it (or the nearest enemy),
    // "chase [NAME]" walks to it (or stops), "enter" into a room beside the start. The others arrange a
    // state through the scripts' public calls: "batteries N", "coins N", "hurt N", "hit N", "kill [NAME]",
    // "poison" (as a bouncy poisons), "away NAME" (out of the room), "health N" (of each enemy, to outlast stabs).
    public static string Act(string what)
    {
        string[] words = what.Split(' ');
        // Finds a named object; with one word there is no target.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        Vector3 player = PlayerStats.playerStats.player.transform.position;
        switch (words[0])
        {
            case "aim":
                // With no name, aims at the nearest enemy; First needs at least one enemy in the
                // scene.
                target ??= GameObject.FindGameObjectsWithTag("Enemy").OrderBy(e => (e.transform.position - player).magnitude).First();
                Vector3 s = Camera.main.WorldToScreenPoint(target.transform.position);
                return "mouse " + (int)s.x + " " + (int)s.y;
            case "chase":
                Vector3 d = target == null ? Vector3.zero : target.transform.position - player;
                return Keys(d.x, "D", "A") + Keys(d.y, "W", "S");
            case "enter":
                RoomStats r = RoomStats.roomStats;
                // The offsets are up, right, down, left, in the same order as the keys "WDSA"
                // below.
                int side = new[] { (0, 1), (1, 0), (0, -1), (-1, 0) }.ToList().FindIndex(o => r.getRoom(r.currX + o.Item1, r.currY + o.Item2)?.roomType == Room.type.NORMAL);
                return "hold " + "WDSA"[side] + "\nframes 160\nrelease " + "WDSA"[side] + "\n";
            case "kill":
                // Without a name, every EntityStats in the scene takes the damage.
                foreach (EntityStats e in UnityEngine.Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>().Where(e => target == null || e.gameObject == target))
                {
                    e.DealDamage(1000);
                }
                break;
            case "batteries":
                PlayerStats.playerStats.gainBatteries(int.Parse(words[1]));
                break;
            case "coins":
                PlayerStats.playerStats.gainCoins(int.Parse(words[1]));
                break;
            case "hurt":
                PlayerStats.playerStats.DirectDamage(float.Parse(words[1]));
                break;
            case "hit":
                PlayerStats.playerStats.DealDamage(float.Parse(words[1]), null);
                break;
            case "poison":
                PlayerPoison poison = PlayerStats.playerStats.player.AddComponent<PlayerPoison>();
                poison.length = 2;
                poison.tickDelay = 0.5f;
                poison.strength = 3;
                break;
            case "health":
                foreach (EntityStats e in UnityEngine.Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>())
                {
                    e.health = float.Parse(words[1]);
                }
                break;
            case "away":
                target.transform.position = new Vector3(50, 0);
                break;
        }
        return null;
    }

    static string Keys(float d, string plus, string minus)
    {
        // The 0.3 dead zone releases both keys once the target is near, so the chase stops instead
        // of swinging back and forth.
        return d > 0.3f ? "hold " + plus + "\nrelease " + minus + "\n" : d < -0.3f ? "hold " + minus + "\nrelease " + plus + "\n" : "release " + plus + "\nrelease " + minus + "\n";
    }

    public static string Times(int n, string commands) => string.Concat(Enumerable.Repeat(commands, n));

    // The text after the last `screen` command.
    public static string Last(string output) => output.Substring(output.LastIndexOf("> screen"));
}

// Typed input that a test writes as it goes: the lines come from an iterator, so the test can look
// at the game between them (and arrange it through the scripts' public calls).
class Typed : TextReader
{
    readonly IEnumerator<string> lines;

    public Typed(IEnumerable<string> lines)
    {
        this.lines = lines.GetEnumerator();
    }

    /// <summary>
    /// Null marks the end of the input for Program.Run.
    /// </summary>
    public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
}
