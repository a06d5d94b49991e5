/*
 * Carries what one export needs into ExportFacade: the controller that loads traces, the tables to
 * write, and where and how to write them.
 */
namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Shell.Bridge;
    using System.Collections.Generic;

    public sealed class ExportContext
    {
        public ExportContext(LegacyWpaExporterController controller, IEnumerable<ExportData> dataToExport, ExportOutputOptions outputOptions)
        {
            Controller = controller;
            DataToExport = dataToExport;
            OutputOptions = outputOptions;
        }

        public LegacyWpaExporterController Controller { get; }

        public IEnumerable<ExportData> DataToExport { get; }

        public ExportOutputOptions OutputOptions { get; }

        /// <summary>
        /// Set after construction; ExportFacade reads it only for a trace with lost events.
        /// </summary>
        public XPerfSpecificExportContext XPerf { get; set; }
    }
}
