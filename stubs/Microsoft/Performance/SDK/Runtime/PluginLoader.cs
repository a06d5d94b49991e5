// Stand-in for the platform's plugin loader: holds the processing sources it is given.
namespace Microsoft.Performance.SDK.Runtime
{
    using System.Collections.Generic;

    public sealed class PluginLoader
    {
        public PluginLoader(params ProcessingSourceReference[] processingSources) => ProcessingSources = processingSources;

        public IEnumerable<ProcessingSourceReference> ProcessingSources { get; }
    }
}
