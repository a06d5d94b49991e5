// Stand-in for the platform's reference to a loaded processing source.
namespace Microsoft.Performance.SDK.Runtime
{
    using Microsoft.Performance.SDK.Processing;
    using System.Collections.Generic;

    public abstract class ProcessingSourceReference
    {
        public abstract string Name { get; }

        public abstract IReadOnlyList<TableDescriptor> Tables { get; }

        /// <summary>Processes the files of one trace with the given processor options.</summary>
        public abstract ProcessedTrace Process(IReadOnlyList<string> paths, IEnumerable<OptionInstance> processorOptions);
    }
}
