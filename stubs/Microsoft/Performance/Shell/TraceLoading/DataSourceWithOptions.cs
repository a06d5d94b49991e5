// Stand-in for the platform's trace to load: its files, processing source, slot, zoom and processor options.
namespace Microsoft.Performance.Shell.TraceLoading
{
    using Microsoft.Performance.SDK.Processing;
    using Microsoft.Performance.SDK.Runtime;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class DataSourceWithOptions
    {
        public DataSourceWithOptions(ProcessingSourceReference source, IReadOnlyList<string> paths, int slot)
        {
            Source = source;
            Paths = paths;
            Slot = slot;
        }

        public ProcessingSourceReference Source { get; }

        public IReadOnlyList<string> Paths { get; }

        public int Slot { get; set; }

        /// <summary>The -range (in nanoseconds), -marks or -region option, or null for the whole trace.</summary>
        public OptionInstance Zoom { get; set; }

        public IEnumerable<OptionInstance> ProcessorOptions { get; private set; } = Array.Empty<OptionInstance>();

        public void UpdateProcessorOptions(IEnumerable<OptionInstance> processorOptions) => ProcessorOptions = processorOptions.ToArray();

        public override string ToString() => string.Join(";", Paths);
    }
}
