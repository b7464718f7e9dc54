using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start on typed commands, as a player would, and returns what it printed.
static class Play
{
    // At each line "#..." of the commands, `at` is asked what to type there (as a player looks at the
    // screen before typing); it may also arrange a state through the scripts' public calls.
    public static string Run(string commands, int seed = 1, Func<string, string> at = null)
    {
        StringWriter output = new StringWriter();
        Program.Run(new Typist(commands, at), output, seed);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    // The text after the last `screen` command.
    public static string Last(string output) => output.Substring(output.LastIndexOf("> screen"));

    // Gives the commands a line at a time, a marker line "#..." replaced by what `at` replies to it.
    sealed class Typist : TextReader
    {
        readonly Stack<string> lines;
        readonly Func<string, string> at;

        public Typist(string commands, Func<string, string> at)
        {
            lines = new Stack<string>(commands.Split('\n').Reverse());
            this.at = at;
        }

        public override string ReadLine()
        {
            while (lines.Count > 0 && lines.Peek().StartsWith("#"))
            {
                foreach (string line in at(lines.Pop()).Split('\n').Reverse())
                {
                    lines.Push(line);
                }
            }
            return lines.Count > 0 ? lines.Pop() : null;
        }
    }
}
