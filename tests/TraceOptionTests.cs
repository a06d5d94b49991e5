/*
 * Checks the trace options: zooming by range, marks or region; the processor flags for time
 * inversions and lost events; and malformed options, which print usage.
 */
namespace Microsoft.Performance.Analyzer.Tests
{
    using System.IO;
    using System.Linq;
    using Xunit;

    public sealed class TraceOptionTests : ProgramTest
    {
        /// <summary>
        /// The error text is the assertion message, so a failed run shows why it failed.
        /// </summary>
        private static string Events(params string[] args)
        {
            var (code, _, error) = Run(new[] { "-i", "t.etl" }.Concat(args).Concat(new[] { "-profile", "p.wpaProfile" }).ToArray());
            Assert.True(code == 0, error);
            return File.ReadAllText("Generic Events_By Process.csv");
        }

        [Fact]
        public void ZoomKeepsTheEventsInsideItsEnds()
        {
            // 0.1us is 100 ns, so 100..200 keeps Start and Work. Begin..End (150..300) keeps Work
            // and Stop, and region Load (100..250) keeps Start and Work.
            Assert.Equal("Process,Event\napp.exe,Start\napp.exe,\"\"\"Work\"\"\"\n", Events("-range", "0.1us", "200"));
            Assert.Equal("Process,Event\napp.exe,\"\"\"Work\"\"\"\nsvc;exe,Stop\n", Events("-marks", "Begin", "End"));
            Assert.Equal("Process,Event\napp.exe,Start\napp.exe,\"\"\"Work\"\"\"\n", Events("-region", "Load"));

            var (code, _, error) = Run("-i", "t.etl", "-region", "Save", "-profile", "p.wpaProfile");
            Assert.Equal((1, "The trace has no region Save\n"), (code, error));
        }

        [Fact]
        public void TimeInversionsAndLostEventsNeedTheirFlags()
        {
            // Late at 250 follows Stop at 300, which is a time inversion. "300,lost" has 2 fields
            // against the header's 3, so it counts as a lost event.
            File.WriteAllText("t.etl", Trace + "250,app.exe,Late\n300,lost\n");
            var (code, _, error) = Run("-i", "t.etl", "-tle", "-profile", "p.wpaProfile");
            Assert.Equal(1, code);
            Assert.Contains("t.etl cannot be processed: Time inversion at 250 ns", error);

            (code, _, error) = Run("-i", "t.etl", "-tti", "-profile", "p.wpaProfile");
            Assert.Equal(1, code);
            Assert.Contains("t.etl has 1 lost events; use -tle", error);

            Assert.Contains("app.exe,Late", Events("-tti", "-tle", "-symbols", "-symcacheonly", "-sysconfig", "General"));
            // The expected order differs from the order on the command line. The value is quoted
            // because it contains commas.
            Assert.Contains("Processor Options,\"SymCacheOnly,TTI,TLE,Symbols\"", File.ReadAllText("General.csv"));
        }

        [Fact]
        public void BadTraceOptionsEndInUsage()
        {
            // Each string is split on spaces. The cases are a range with one end, a non-numeric
            // start, an unknown unit, a negative slot, a slot with no value and an unknown option.
            foreach (var option in new[] { "-range 5", "-range x 10", "-range 1 2h", "-slot -1", "-slot", "-tag 1" })
            {
                var (code, output, error) = Run(("-i t.etl " + option + " -profile p.wpaProfile").Split(' '));
                Assert.Equal(0, code);
                Assert.StartsWith("Usage:", output);
                Assert.Contains("Invalid trace option " + option, error);
            }
        }
    }
}
