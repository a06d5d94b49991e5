/*
 * Runs an export on the thread pool. It loads all traces through the controller, refuses the whole
 * export if a trace lost events that are not tolerated, then lets each ExportData write its
 * tables.
 */
namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Events;
    using System.Threading.Tasks;

    public static class ExportFacade
    {
        /// <summary>Loads the traces, stops on lost events unless tolerated, then writes every export's tables.</summary>
        public static Task DoExportAsync(ExportContext context) => Task.Run(() =>
        {
            var traces = context.Controller.Load();
            foreach (var (trace, processed) in traces)
            {
                // Every trace is checked before any writing, so no file is written when one trace
                // fails.
                if (processed.LostEvents > 0 && !context.XPerf.TolerateLostEvents)
                {
                    throw new ExporterException(
                        ErrorType.Processing,
                        $"Trace {trace} has {processed.LostEvents} lost events; use -tle to export it anyway");
                }
            }

            foreach (var data in context.DataToExport)
            {
                data.Export(traces, context.OutputOptions);
            }
        });
    }
}
