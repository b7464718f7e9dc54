using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on typed commands, as a player would, and returns what it printed.
static class Play
{
    public static string Run(string commands, int seed = 1) => Run(new StringReader(commands), seed);

    public static string Run(TextReader commands, int seed = 1)
    {
        StringWriter output = new StringWriter();
        Program.Run(commands, output, seed);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    // The text after the last `screen` command.
    public static string Last(string output) => output.Substring(output.LastIndexOf("> screen"));
}

// Typed input that a test writes as it goes: the lines come from an iterator, so the test can look
// at the game between them (and arrange it through the scripts' public calls).
class Typed : TextReader
{
    readonly System.Collections.Generic.IEnumerator<string> lines;

    public Typed(System.Collections.Generic.IEnumerable<string> lines)
    {
        this.lines = lines.GetEnumerator();
    }

    public override string ReadLine() => lines.MoveNext() ? lines.Current : null;
}
