/*
 * Checks profile exports from the command line: delimiter and prefix handling, CSV quoting and XML
 * output with one file for each preset and slot. It also checks that the three kinds of profile
 * error give different exit codes and messages.
 */
namespace Microsoft.Performance.Analyzer.Tests
{
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    public sealed class ProfileExportTests : ProgramTest
    {
        [Fact]
        public void ExportsTheProfileTablesAsCsv()
        {
            // The trace path is given without -i. The nested output folder out/deep is created.
            Assert.Equal(0, Run("t.etl", "-profile", "p.wpaProfile", "-outputfolder", "out/deep", "-prefix", "x_", "-delimeter", ";").Code);
            // Fields are quoted and inner quotes doubled: the field "Work" (quotes included)
            // becomes """Work""", and svc;exe is quoted because it contains the ';' delimiter.
            Assert.Equal(
                "Process;Event\napp.exe;Start\napp.exe;\"\"\"Work\"\"\"\n\"svc;exe\";Stop\n",
                File.ReadAllText("out/deep/x_Generic Events_By Process.csv"));

            // Expects -I to be accepted like -i. The argument "\\t" is the two characters
            // backslash and t, which the export turns into a tab.
            Assert.Equal(0, Run("-I", "t.etl", "-profile", "p.wpaProfile", "-delimeter", "\\t").Code);
            Assert.StartsWith("Process\tEvent\n", File.ReadAllText("Generic Events_By Process.csv"));
        }

        [Fact]
        public void ExportsEachPresetOfEachTraceAsXml()
        {
            File.WriteAllText("two.wpaProfile", Profile(("By Event", "Event"), ("By Time", "Timestamp")));
            // The same trace is loaded twice, at slots 0 and 5. Three presets across two profiles,
            // times two slots, gives six files, and "Xml" is accepted in this casing.
            var (code, _, _) = Run("-i", "t.etl", "-i", "t.etl", "-slot", "5", "-profile", "two.wpaProfile", "-profile", "p.wpaProfile", "-outputformat", "Xml");
            Assert.Equal(0, code);
            Assert.Equal(
                new[] { "Generic Events_By Event_0.xml", "Generic Events_By Event_5.xml", "Generic Events_By Process_0.xml", "Generic Events_By Process_5.xml", "Generic Events_By Time_0.xml", "Generic Events_By Time_5.xml" },
                Directory.GetFiles(".", "*.xml").Select(Path.GetFileName).Order());
            // XML keeps the quote characters of "Work" as plain text and writes only the preset's
            // columns.
            Assert.Equal(
                "<Table Name=\"Generic Events\" Preset=\"By Event\"><Row><Column Name=\"Event\">Start</Column></Row><Row><Column Name=\"Event\">\"Work\"</Column></Row><Row><Column Name=\"Event\">Stop</Column></Row></Table>",
                XDocument.Load("Generic Events_By Event_5.xml").ToString(SaveOptions.DisableFormatting));
        }

        [Fact]
        public void ProfileErrors()
        {
            // The root element is never closed, so parsing fails and the run prints usage with
            // exit code 0.
            File.WriteAllText("bad.wpaProfile", "<WpaProfileContainer>");
            var (code, output, error) = Run("-i", "t.etl", "-profile", "bad.wpaProfile");
            Assert.Equal(0, code);
            Assert.StartsWith("Usage:", output);
            Assert.Contains("bad.wpaProfile) cannot be parsed", error);

            // Changing the Graph GUID names a table the xperf source does not offer. That returns
            // 2 without printing usage.
            File.WriteAllText("other.wpaProfile", Profile(("P", "Process")).Replace("ad60974e", "00000000"));
            (code, output, error) = Run("-i", "t.etl", "-profile", "other.wpaProfile");
            Assert.Equal(2, code);
            Assert.Equal(string.Empty, output);
            Assert.Contains("is not offered by the processing source xperf", error);

            // A column missing from Generic Events returns 1 with exactly this message.
            File.WriteAllText("column.wpaProfile", Profile(("P", "Process,Size")));
            (code, _, error) = Run("-i", "t.etl", "-profile", "column.wpaProfile");
            Assert.Equal((1, "Table Generic Events has no column Size\n"), (code, error));
        }
    }
}
