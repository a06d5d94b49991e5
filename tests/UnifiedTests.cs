/*
 * Checks that -u merges t.etl and b.etl into one trace sorted by time before the range applies.
 * 100..300 keeps Start, One, Work, Two and Stop interleaved across the two files, and drops Three
 * at 350.
 */
namespace Microsoft.Performance.Analyzer.Tests
{
    using System.IO;
    using Xunit;

    public sealed class UnifiedTests : ProgramTest
    {
        [Fact]
        public void ExportsTheFilesAsOneTraceInTimeOrder()
        {
            File.WriteAllText("b.etl", "Timestamp,Process,Event\n150,b.exe,One\n250,b.exe,Two\n350,b.exe,Three\n");
            Assert.Equal(0, Run("-u", "t.etl", "b.etl", "-range", "100", "300", "-profile", "p.wpaProfile").Code);
            Assert.Equal(
                "Process,Event\napp.exe,Start\nb.exe,One\napp.exe,\"\"\"Work\"\"\"\nb.exe,Two\nsvc;exe,Stop\n",
                File.ReadAllText("Generic Events_By Process.csv"));
        }
    }
}
