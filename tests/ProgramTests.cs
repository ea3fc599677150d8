/*
 * Captures what Program.Run writes to the console. It checks that missing arguments, or an
 * out-of-range formula number, print the same usage listing with exit code 1. Each listing line
 * shows what a formula extracts and formats from its own sample.
 */
using System;
using System.IO;
using Xunit;

namespace TLExtract.Tests
{
    [Collection("Config")]
    public class ProgramTests
    {
        public static string RunCaptured(out int exitCode, params string[] args)
        {
            // The previous writer is restored in finally, so a Run that throws cannot leave the
            // console redirected for later tests.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                exitCode = Program.Run(args);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void NoArgumentsListsTheFormulasWithWhatEachBuildsFromItsSample()
        {
            int exitCode;
            // RemoveEmptyEntries drops the empty piece after the final newline.
            string[] lines = RunCaptured(out exitCode).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(1, exitCode);
            // Every full formula formats its sample as S01E01. "Just Season" and "Just Episode"
            // keep only their own part.
            Assert.Equal(new[]
            {
                "Usage: TLExtract <folder> <serie> <formula>",
                "1  S01E01  Serie.Name.S01E01.Complement  S01E01  S01E01",
                "2  1x01  Serie.Name.1x01.Complement  1x01  S01E01",
                "3  101  Serie.Name.101.Complement  101  S01E01",
                "4  0101  Serie.Name.0101.Complement  0101  S01E01",
                "5  1.01  Serie.Name.1.01.Complement  1.01  S01E01",
                "6  Just Season  Serie.Name.S01.Complement  S01  S01",
                "7  Just Episode  Serie.Name.E01.Complement  E01  E01",
            }, lines);

            // A formula number that is not in the list gives the same usage.
            Assert.Equal(string.Join(Environment.NewLine, lines) + Environment.NewLine, RunCaptured(out exitCode, ".", "Serie", "8"));
            Assert.Equal(1, exitCode);
        }
    }
}
