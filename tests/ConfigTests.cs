/*
 * Checks -exporterconfig, a JSON file that names traces (a processing source plus trace arguments)
 * and profiles that list those traces by name. The first test checks that each profile is exported
 * once for each of its traces. The second checks that unreadable, malformed or inconsistent
 * configs print usage with their message.
 */
namespace Microsoft.Performance.Analyzer.Tests
{
    using System.IO;
    using System.Linq;
    using Xunit;

    public sealed class ConfigTests : ProgramTest
    {
        /// <summary>
        /// The trace "first" zooms to 0..100 ns and "second" covers the whole trace; p.wpaProfile
        /// uses both traces, and e.wpaProfile uses only "second".
        /// </summary>
        private const string Config = "{ \"Traces\": { \"first\": { \"ProcessingSource\": \"xperf\", \"Arguments\": [\"t.etl\", \"-range\", \"0\", \"100\"] },"
            + " \"second\": { \"ProcessingSource\": \"xperf\", \"Arguments\": [\"t.etl\"] } },"
            + " \"Profiles\": [ { \"Profile\": \"p.wpaProfile\", \"Traces\": [\"first\", \"second\"] }, { \"Profile\": \"e.wpaProfile\", \"Traces\": [\"second\"] } ] }";

        [Fact]
        public void ExportsEachProfileFromItsTraces()
        {
            File.WriteAllText("c.json", Config);
            File.WriteAllText("e.wpaProfile", Profile(("By Event", "Event")));
            Assert.Equal(0, Run("-exporterconfig", "c.json", "-prefix", "c_").Code);
            // A preset exported for two traces gets the suffixes _0 and _1, one for each trace.
            // e.wpaProfile has a single trace, so its By Event file gets no suffix.
            Assert.Equal(
                new[] { "c_Generic Events_By Event.csv", "c_Generic Events_By Process_0.csv", "c_Generic Events_By Process_1.csv" },
                Directory.GetFiles(".", "c_*").Select(Path.GetFileName).Order());
            // The range 0..100 keeps only the Start event at 100 ns, so both ends of the range are
            // inclusive.
            Assert.Equal("Process,Event\napp.exe,Start\n", File.ReadAllText("c_Generic Events_By Process_0.csv"));
            // The header plus all three events of the unzoomed trace.
            Assert.Equal(4, File.ReadAllLines("c_Generic Events_By Process_1.csv").Length);
        }

        [Fact]
        public void ConfigErrorsEndInUsage()
        {
            // A null text leaves c.json deleted, so that case tests a file that cannot be read.
            var cases = new (string Error, string Text)[]
            {
                ("c.json cannot be read", null),
                ("c.json is not valid", "{ \"Traces\": "),
                ("Trace first names the unknown processing source etw", Config.Replace("\"xperf\"", "\"etw\"")),
                ("Profile e.wpaProfile names the unknown trace third", Config.Replace("[\"second\"]", "[\"third\"]")),
                ("The traces of exporter config c.json cannot be parsed", Config.Replace("\"100\"", "\"late\"")),
            };
            foreach (var (expected, text) in cases)
            {
                // File.Delete does not throw when the file is absent, so every case starts without
                // c.json.
                File.Delete("c.json");
                if (text != null)
                {
                    File.WriteAllText("c.json", text);
                }

                var (code, output, error) = Run("-exporterconfig", "c.json");
                Assert.Equal(0, code);
                Assert.StartsWith("Usage:", output);
                Assert.Contains(expected, error);
            }
        }
    }
}
