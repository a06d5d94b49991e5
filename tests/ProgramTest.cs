/*
 * Each test class instance gets a fresh temporary folder as its working directory and runs
 * Program.Main with console output captured. Dispose restores the previous directory and deletes
 * the folder together with everything the run wrote. Parallelization is disabled for the assembly
 * because the current directory and Console.Out/Console.Error are shared by the whole process.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Microsoft.Performance.Analyzer.Tests
{
    using System;
    using System.IO;

    /// <summary>Runs Program.Main in a temporary working folder that holds a trace t.etl and a profile p.wpaProfile.</summary>
    public abstract class ProgramTest : IDisposable
    {
        /// <summary>
        /// Under the xperf stub this yields events at 100, 200 and 300 ns, marks Begin=150 and
        /// End=300, and region Load=100..250. "\"Work\"" keeps its quotes and "svc;exe" contains
        /// ';', which tests the CSV quoting.
        /// </summary>
        protected const string Trace = "Timestamp,Process,Event\n100,app.exe,Start\n#mark,Begin,150\n200,app.exe,\"Work\"\n#region,Load,100,250\n#mark,End,300\n300,svc;exe,Stop\n";

        private readonly string previous = Directory.GetCurrentDirectory();
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        protected ProgramTest()
        {
            Directory.SetCurrentDirectory(folder);
            File.WriteAllText("t.etl", Trace);
            File.WriteAllText("p.wpaProfile", Profile(("By Process", "Process,Event")));
        }

        /// <summary>A profile of Generic Events with the given presets, each with its comma-separated columns.</summary>
        protected static string Profile(params (string Name, string Columns)[] presets) =>
            "<WpaProfileContainer><Graph Guid=\"ad60974e-eb54-4064-b11f-4f491e8482c1\">"
            + string.Concat(Array.ConvertAll(presets, p => $"<Preset Name=\"{p.Name}\"><Columns><Column Name=\"{p.Columns.Replace(",", "\" /><Column Name=\"")}\" /></Columns></Preset>"))
            + "</Graph></WpaProfileContainer>";

        protected static (int Code, string Out, string Error) Run(params string[] args)
        {
            var (output, error) = (new StringWriter(), new StringWriter());
            var (oldOutput, oldError) = (Console.Out, Console.Error);
            Console.SetOut(output);
            Console.SetError(error);
            try
            {
                // Blocking on the Task rethrows the exception from Main itself rather than an
                // AggregateException. The finally block restores both consoles even when Main
                // throws.
                return (Program.Main(args).GetAwaiter().GetResult(), output.ToString(), error.ToString());
            }
            finally
            {
                Console.SetOut(oldOutput);
                Console.SetError(oldError);
            }
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }
    }
}
