using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on typed commands, as a player would, and returns what it printed.
static class Play
{
    // A line `arrange WHAT` runs arrange(WHAT) between frames (the scripts' public calls, or reading
    // what the screen shows); the commands that it returns, if any, are typed next.
    public static string Run(string commands, int seed = 1, Func<string, string> arrange = null) => Run(new Typed(Lines(commands, arrange)), seed);

    public static string Run(TextReader commands, int seed = 1)
    {
        StringWriter output = new StringWriter();
        Program.Run(commands, output, seed);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    static IEnumerable<string> Lines(string commands, Func<string, string> arrange)
    {
        foreach (string line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            if (!line.StartsWith("arrange "))
            {
                yield return line;
                continue;
            }
            foreach (string next in Lines(arrange(line.Substring(8)) ?? "", arrange))
            {
                yield return next;
            }
        }
    }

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

    public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
}
