/*
 * Exports whole metadata tables chosen by name. TryAddSummaryTables resolves each name to a Guid,
 * which it adds to every trace's set and to the tables list. Export writes only the tables in that
 * list, so it writes nothing until TryAddSummaryTables has run.
 */
namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.SDK.Runtime;
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>The system configuration (metadata) tables named by -sysconfig.</summary>
    public sealed class SysConfigExportData : ExportData
    {
        private readonly IEnumerable<ProcessingSourceReference> processingSources;
        private readonly string[] tableNames;
        private readonly List<Guid> tables = new();

        public SysConfigExportData(
            IEnumerable<ProcessingSourceReference> processingSources,
            DataSourceWithOptions[] dataSourcesWithOptions,
            string[] tableNames)
            : base(dataSourcesWithOptions)
        {
            this.processingSources = processingSources;
            this.tableNames = tableNames;
        }

        public override bool TryAddSummaryTables(IDictionary<DataSourceWithOptions, ISet<Guid>> summaryTables)
        {
            foreach (var name in tableNames)
            {
                // Takes the first metadata table whose name matches, ignoring case, across all
                // processing sources, whatever source a trace uses.
                var table = processingSources.SelectMany(source => source.Tables)
                    .FirstOrDefault(t => t.IsMetadata && t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (table == null)
                {
                    WpaEvents.Log.LogErrorAndWriteToConsole(ErrorType.System, $"No processing source offers the system configuration table {name}");
                    return false;
                }

                tables.Add(table.Guid);
                foreach (var trace in DataSourcesWithOptions)
                {
                    summaryTables[trace].Add(table.Guid);
                }
            }

            return true;
        }

        public override void Export(IReadOnlyDictionary<DataSourceWithOptions, ProcessedTrace> traces, ExportOutputOptions options)
        {
            foreach (var guid in tables)
            {
                // A null preset leaves the preset out of the file name, and null columns write
                // every column. With prefix p, a table named Disks and two traces in slots 0 and
                // 1, this gives pDisks_0.csv and pDisks_1.csv.
                Write(traces, options, guid, null, null);
            }
        }
    }
}
