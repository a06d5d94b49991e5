/*
 * Checks -sysconfig, which exports the trace's metadata tables next to the profile tables and
 * rejects blank names and names that are not system configuration tables.
 */
namespace Microsoft.Performance.Analyzer.Tests
{
    using System.IO;
    using Xunit;

    public sealed class SysConfigTests : ProgramTest
    {
        [Fact]
        public void ExportsTheMetadataTablesOfTheTrace()
        {
            // "general" matches the General table, so table names are matched regardless of case.
            // The values are 3 events spanning 100..300 ns, with no lost events and no processor
            // options.
            Assert.Equal(0, Run("-i", "t.etl", "-sysconfig", "general,Marks", "-profile", "p.wpaProfile", "-outputformat", "csv").Code);
            Assert.Equal(
                "Name,Value\nTraces,t.etl\nEvents,3\nLost Events,0\nStart,100\nEnd,300\nProcessor Options,\n",
                File.ReadAllText("General.csv"));
            Assert.Equal("Name,Time\nBegin,150\nEnd,300\n", File.ReadAllText("Marks.csv"));
            Assert.True(File.Exists("Generic Events_By Process.csv"));
        }

        [Fact]
        public void BlankOrUnknownTableNames()
        {
            // The empty name between the two commas makes the run print usage.
            var (code, output, _) = Run("-i", "t.etl", "-sysconfig", "General,,Marks");
            Assert.Equal(0, code);
            Assert.StartsWith("Usage:", output);

            (code, output, var error) = Run("-i", "t.etl", "-sysconfig", "General,Generic Events");
            Assert.Equal((2, string.Empty), (code, output));
            Assert.Contains("No processing source offers the system configuration table Generic Events", error);
        }
    }
}
