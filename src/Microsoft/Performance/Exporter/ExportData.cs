namespace Microsoft.Performance.Exporter
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>Tables to export from some traces.</summary>
    public abstract class ExportData
    {
        protected ExportData(DataSourceWithOptions[] dataSourcesWithOptions) => DataSourcesWithOptions = dataSourcesWithOptions;

        public IReadOnlyList<DataSourceWithOptions> DataSourcesWithOptions { get; }

        /// <summary>Adds the Guids of the tables to export to each trace's set; logs and returns false for a table that cannot be had.</summary>
        public abstract bool TryAddSummaryTables(IDictionary<DataSourceWithOptions, ISet<Guid>> summaryTables);

        /// <summary>Writes the tables of the loaded traces.</summary>
        public abstract void Export(IReadOnlyDictionary<DataSourceWithOptions, ProcessedTrace> traces, ExportOutputOptions options);

        /// <summary>Writes the columns (null for all) of the table of each trace, with the slot in the file name where there are several traces.</summary>
        protected void Write(
            IReadOnlyDictionary<DataSourceWithOptions, ProcessedTrace> traces,
            ExportOutputOptions options,
            Guid guid,
            string preset,
            IReadOnlyList<string> columns)
        {
            foreach (var trace in DataSourcesWithOptions)
            {
                var table = traces[trace].Tables.Single(t => t.Descriptor.Guid == guid);
                WriteTable(options, trace, table, preset, columns ?? table.Columns);
            }
        }

        private void WriteTable(ExportOutputOptions options, DataSourceWithOptions trace, Table table, string preset, IReadOnlyList<string> columns)
        {
            var indexes = columns.Select(column => Array.IndexOf(table.Columns, column)).ToArray();
            if (indexes.Contains(-1))
            {
                throw new ExporterException(
                    ErrorType.Processing,
                    $"Table {table.Descriptor.Name} has no column {columns[Array.IndexOf(indexes, -1)]}");
            }

            var name = options.Prefix + table.Descriptor.Name
                + (preset == null ? string.Empty : "_" + preset)
                + (DataSourcesWithOptions.Count > 1 ? "_" + trace.Slot : string.Empty)
                + "." + options.OutputFormat.ToString().ToLowerInvariant();
            options.Write(
                Path.Combine(options.OutputDirectory, string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c))),
                table.Descriptor.Name,
                preset,
                columns,
                table.Rows.Select(row => indexes.Select(i => row.Values[i]).ToArray()));
        }
    }
}
