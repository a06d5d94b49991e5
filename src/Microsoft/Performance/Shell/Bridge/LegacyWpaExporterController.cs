/*
 * Loads traces for export. Both setters must be called before Load, which first runs the post-init
 * function on a new WpaApplication and then processes each distinct trace through its own
 * processing source. Each result keeps only the tables whose Guids the trace's item lists.
 * Non-metadata tables keep only the rows whose time lies inside the trace's zoom, inclusive at
 * both ends. Failures become ExporterExceptions: System when the options cannot be applied,
 * Processing for processing errors and for unknown marks or regions.
 */
namespace Microsoft.Performance.Shell.Bridge
{
    using Microsoft.Performance.Events;
    using Microsoft.Performance.Exporter;
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.SDK.Runtime;
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Loads the traces of the legacy command line through their processing sources.</summary>
    public sealed class LegacyWpaExporterController
    {
        private readonly PluginLoader pluginLoader;
        private Func<WpaApplication, bool> postInitOptionParsingFunc;
        private IEnumerable<ControllerTraceItemWithTables> dataSourcesToLoad;

        public LegacyWpaExporterController(PluginLoader pluginLoader) => this.pluginLoader = pluginLoader;

        public void SetPostInitOptionParsingFunc(Func<WpaApplication, bool> func) => postInitOptionParsingFunc = func;

        public void SetDataSourcesToLoad(IEnumerable<ControllerTraceItemWithTables> items) => dataSourcesToLoad = items;

        /// <summary>Processes each trace once, keeping its enabled tables and, outside metadata tables, the events inside its zoom.</summary>
        public IReadOnlyDictionary<DataSourceWithOptions, ProcessedTrace> Load()
        {
            // A false result stops the load before any trace is processed.
            if (!postInitOptionParsingFunc(new WpaApplication(pluginLoader)))
            {
                throw new ExporterException(ErrorType.System, "The options could not be applied");
            }

            var loaded = new Dictionary<DataSourceWithOptions, ProcessedTrace>();
            // Items with an equal DataSource are processed once, with the first such item's table
            // list.
            foreach (var item in dataSourcesToLoad.DistinctBy(item => item.DataSource))
            {
                var trace = item.DataSource;
                ProcessedTrace processed;
                try
                {
                    processed = trace.Source.Process(trace.Paths, trace.ProcessorOptions);
                }
                catch (Exception e)
                {
                    throw new ExporterException(ErrorType.Processing, $"Trace {trace} cannot be processed: {e.Message}");
                }

                var (start, end) = Zoom(trace.Zoom, processed);
                // Replaces the trace's table list; a metadata table is kept whole whatever the
                // zoom.
                processed.Tables = processed.Tables.Where(table => item.Tables.Contains(table.Descriptor.Guid))
                    .Select(table => table.Descriptor.IsMetadata
                        ? table
                        : new Table(table.Descriptor, table.Columns, table.Rows.Where(row => row.Time >= start && row.Time <= end).ToList()))
                    .ToList();
                loaded[trace] = processed;
            }

            return loaded;
        }

        /// <summary>
        /// No zoom keeps every row. The -range arguments are nanosecond strings, so 1ms 2ms gives
        /// (1000000, 2000000). -marks looks up two mark times. Any other id is read as a region,
        /// whose first argument names a region that gives both bounds.
        /// </summary>
        private static (long Start, long End) Zoom(OptionInstance zoom, ProcessedTrace processed) => zoom?.Id switch
        {
            null => (long.MinValue, long.MaxValue),
            "-range" => (long.Parse(zoom.Arguments[0]), long.Parse(zoom.Arguments[1])),
            "-marks" => (Find(processed.Marks, zoom.Arguments[0], "mark"), Find(processed.Marks, zoom.Arguments[1], "mark")),
            _ => Find(processed.Regions, zoom.Arguments[0], "region"),
        };

        private static T Find<T>(IReadOnlyDictionary<string, T> values, string name, string kind) =>
            values.TryGetValue(name, out var value) ? value : throw new ExporterException(ErrorType.Processing, $"The trace has no {kind} {name}");
    }
}
