/*
 * Exports the tables a profile describes. Each Preset element under a Graph element gives the
 * Graph's table Guid, the preset name and its Column names in order. TryAddSummaryTables records
 * these Guids for every trace, and Export writes one file per preset and trace.
 */
namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>The presets of a profile's graphs, a table each.</summary>
    public sealed class ProfileExportData : ExportData
    {
        private readonly string profilePath;
        private readonly List<(Guid Table, string Preset, string[] Columns)> presets;

        /// <summary>Reads the profile; throws for a missing file, bad XML or a bad Guid.</summary>
        public ProfileExportData(string profilePath, DataSourceWithOptions[] dataSourcesWithOptions)
            : base(dataSourcesWithOptions)
        {
            this.profilePath = profilePath;
            // A Graph without Preset elements adds nothing. A preset without Column elements
            // yields an empty column list, not null, so it writes no columns rather than all of
            // them. A missing Guid attribute makes Guid.Parse throw.
            presets = XDocument.Load(profilePath).Descendants("Graph")
                .SelectMany(graph => graph.Descendants("Preset").Select(preset => (
                    Guid.Parse((string)graph.Attribute("Guid")),
                    (string)preset.Attribute("Name"),
                    preset.Descendants("Column").Select(column => (string)column.Attribute("Name")).ToArray())))
                .ToList();
        }

        public override bool TryAddSummaryTables(IDictionary<DataSourceWithOptions, ISet<Guid>> summaryTables)
        {
            foreach (var trace in DataSourcesWithOptions)
            {
                foreach (var (table, _, _) in presets)
                {
                    // Checks the tables the trace's processing source offers, not a loaded trace.
                    if (!trace.Source.Tables.Any(t => t.Guid == table))
                    {
                        WpaEvents.Log.LogErrorAndWriteToConsole(
                            ErrorType.Processing,
                            $"Table {table} of profile {profilePath} is not offered by the processing source {trace.Source.Name}");
                        return false;
                    }

                    // Expects the caller to have put a set in the dictionary for each trace. Guids
                    // added before a failure stay in the sets, and a Guid already present is not
                    // added twice.
                    summaryTables[trace].Add(table);
                }
            }

            return true;
        }

        public override void Export(IReadOnlyDictionary<DataSourceWithOptions, ProcessedTrace> traces, ExportOutputOptions options)
        {
            foreach (var (table, preset, columns) in presets)
            {
                Write(traces, options, table, preset, columns);
            }
        }
    }
}
