/*
 * Checks how the program handles help and bad command lines. A help request prints usage and
 * returns 0 with an empty error stream. Malformed or contradictory arguments also return 0 and
 * print usage, with any specific message on standard error.
 */
namespace Microsoft.Performance.Analyzer.Tests
{
    using System.IO;
    using System.Linq;
    using Xunit;

    public sealed class CommandLineTests : ProgramTest
    {
        [Fact]
        public void NoArgumentsOrHelpShowUsage()
        {
            // An empty argument list, -h and /? each count as a request for help.
            foreach (var args in new[] { new string[0], new[] { "-h" }, new[] { "/?" } })
            {
                var (code, output, error) = Run(args);
                Assert.Equal(0, code);
                Assert.StartsWith("Usage:", output);
                Assert.Contains("-sysconfig <table>,...", output);
                Assert.DoesNotContain("-u <1.etl>", output);
                Assert.Equal(string.Empty, error);
            }
        }

        [Fact]
        public void InputMistakesEndInTheirErrorAndUsage()
        {
            File.WriteAllText("c.json", "{}");
            // Contains with an empty string always passes, so the cases with string.Empty only
            // check the exit code and the usage text. The other cases also check their message.
            var cases = new (string Error, string[] Args)[]
            {
                (string.Empty, new[] { "-bogus" }),
                (string.Empty, new[] { "-i", "t.etl", "-profile" }),
                ("Unknown output format json", new[] { "t.etl", "-profile", "p.wpaProfile", "-outputformat", "json" }),
                (string.Empty, new[] { "-i", "t.etl", "-profile", "p.wpaProfile", "-delimeter", "ab" }),
                (string.Empty, new[] { "-i", "t.etl", "-profile", "p.wpaProfile", "-prefix", "" }),
                ("must use either -i or -u", new[] { "-i", "t.etl", "-u", "t.etl", "-profile", "p.wpaProfile" }),
                (string.Empty, new[] { "-u", "-profile", "p.wpaProfile" }),
                ("needs at least one trace path", new[] { "-u", "-range", "1", "2", "-profile", "p.wpaProfile" }),
                ("a configuration file or a trace/profile", new[] { "-exporterconfig", "c.json", "-i", "t.etl" }),
                ("missing.etl does not exist", new[] { "-i", "missing.etl", "-profile", "p.wpaProfile" }),
                ("No data to export was specified", new[] { "-i", "t.etl" }),
            };
            foreach (var (expected, args) in cases)
            {
                var (code, output, error) = Run(args);
                Assert.Equal(0, code);
                Assert.StartsWith("Usage:", output);
                Assert.Contains(expected, error);
            }

            // Only the files the tests themselves wrote remain, so none of the failed runs
            // produced output files.
            Assert.Equal(new[] { "c.json", "p.wpaProfile", "t.etl" }, Directory.GetFiles(".").Select(Path.GetFileName).Order());
        }
    }
}
