using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on typed commands, as a player would, and returns what it printed.
static class Play
{
    public static string Run(string commands, int seed = 1, Func<string, string> arrange = null)
    {
        StringWriter output = new StringWriter();
        Program.Run(new Arranging(commands, arrange), output, seed);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    // The text after the last `screen` command.
    public static string Last(string output) => output.Substring(output.LastIndexOf("> screen"));

    // A line `arrange WHAT` runs arrange(WHAT) between frames (the scripts' public calls, or reading
    // what the screen shows); the commands that it returns, if any, are typed next.
    class Arranging : StringReader
    {
        readonly Func<string, string> arrange;
        readonly Queue<string> typed = new Queue<string>();

        public Arranging(string commands, Func<string, string> arrange) : base(commands)
        {
            this.arrange = arrange;
        }

        public override string ReadLine()
        {
            string line = typed.Count > 0 ? typed.Dequeue() : base.ReadLine();
            if (line == null || !line.StartsWith("arrange "))
            {
                return line;
            }
            foreach (string next in (arrange(line.Substring(8)) ?? "").Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                typed.Enqueue(next);
            }
            return ReadLine();
        }
    }
}
