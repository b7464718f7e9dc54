using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on typed commands, as a player would, and returns what it printed.
static class Play
{
    public static string Run(string commands, int seed = 1)
    {
        StringWriter output = new StringWriter();
        Program.Run(new StringReader(commands), output, seed);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    // The text after the last `screen` command.
    public static string Last(string output) => output.Substring(output.LastIndexOf("> screen"));
}
