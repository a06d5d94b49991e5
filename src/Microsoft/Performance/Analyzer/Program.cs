namespace Microsoft.Performance.Analyzer
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.Exporter;
    using Microsoft.Performance.SDK.Runtime;
    using Microsoft.Performance.Shell.TraceLoading;
    using System.Threading.Tasks;

    public static class Program
    {
        /// <summary>Loads the xperf processing source and runs the legacy command line; export errors end in exit code 1.</summary>
        public static async Task<int> Main(string[] args)
        {
            var xperf = new XPerfProcessingSource();
            try
            {
                return await new LegacyProgram().RunLegacyAsync(new PluginLoader(xperf), xperf, args);
            }
            catch (ExporterException e)
            {
                WpaEvents.Log.LogErrorAndWriteToConsole(e.ErrorType, e.Message);
                return 1;
            }
        }
    }
}
