// Stand-in for the host's trace decoder (xperf): reads the text trace format that README.md describes.
namespace Microsoft.Performance.Shell.TraceLoading
{
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.SDK.Runtime;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Ids = XPerfCustomDataExtensions.XPerfOptions.Ids;

    public sealed class XPerfProcessingSource : ProcessingSourceReference
    {
        private static readonly TableDescriptor GenericEvents = new(new Guid("ad60974e-eb54-4064-b11f-4f491e8482c1"), "Generic Events", false);
        private static readonly TableDescriptor General = new(new Guid("5a5c8b4e-3d0f-4f0e-9a51-6b7f1c2d9e01"), "General", true);
        private static readonly TableDescriptor Marks = new(new Guid("5a5c8b4e-3d0f-4f0e-9a51-6b7f1c2d9e02"), "Marks", true);

        public override string Name => "xperf";

        public override IReadOnlyList<TableDescriptor> Tables { get; } = new[] { GenericEvents, General, Marks };

        /// <summary>Reads the events, marks and regions of the files; a time inversion throws unless TTI is given.</summary>
        public override ProcessedTrace Process(IReadOnlyList<string> paths, IEnumerable<OptionInstance> processorOptions)
        {
            var ids = processorOptions.Select(o => o.Id).ToArray();
            var events = new List<(long Time, string[] Values)>();
            var marks = new Dictionary<string, long>();
            var regions = new Dictionary<string, (long Start, long End)>();
            string[] columns = null;
            var lostEvents = 0;
            foreach (var path in paths)
            {
                string[] header = null;
                var last = long.MinValue;
                foreach (var fields in File.ReadLines(path).Select(line => line.Split(',')))
                {
                    if (fields[0] == "#mark")
                    {
                        marks[fields[1]] = long.Parse(fields[2]);
                    }
                    else if (fields[0] == "#region")
                    {
                        regions[fields[1]] = (long.Parse(fields[2]), long.Parse(fields[3]));
                    }
                    else if (fields[0].StartsWith('#'))
                    {
                        continue;
                    }
                    else if (header == null)
                    {
                        header = fields;
                        columns ??= fields;
                    }
                    else if (fields.Length != header.Length || !long.TryParse(fields[0], out var time))
                    {
                        lostEvents++;
                    }
                    else if (time < last && !ids.Contains(Ids.TTI))
                    {
                        throw new InvalidDataException($"Time inversion at {time} ns in {path}");
                    }
                    else
                    {
                        last = time;
                        events.Add((time, fields));
                    }
                }
            }

            if (ids.Contains(Ids.Unified))
            {
                events = events.OrderBy(e => e.Time).ToList();
            }

            var general = new[]
            {
                new[] { "Traces", string.Join(";", paths.Select(Path.GetFileName)) },
                new[] { "Events", $"{events.Count}" },
                new[] { "Lost Events", $"{lostEvents}" },
                new[] { "Start", $"{events.FirstOrDefault().Time}" },
                new[] { "End", $"{events.LastOrDefault().Time}" },
                new[] { "Processor Options", string.Join(",", ids) },
            };
            var tables = new[]
            {
                new Table(GenericEvents, columns ?? Array.Empty<string>(), events),
                new Table(General, new[] { "Name", "Value" }, general.Select(row => (0L, row)).ToList()),
                new Table(Marks, new[] { "Name", "Time" }, marks.Select(m => (m.Value, new[] { m.Key, $"{m.Value}" })).ToList()),
            };
            return new ProcessedTrace(tables, marks, regions, lostEvents);
        }
    }
}
