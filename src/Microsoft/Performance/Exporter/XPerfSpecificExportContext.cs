/*
 * Holds settings for xperf traces; ExportFacade reads the lost-event tolerance.
 */
namespace Microsoft.Performance.Exporter
{
    public sealed class XPerfSpecificExportContext
    {
        public bool TolerateLostEvents { get; set; }
    }
}
