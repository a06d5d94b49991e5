// Stand-in for the platform's parsed option.
namespace Microsoft.Performance.SDK.Processing
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds an option's id and arguments.
    /// </summary>
    public sealed class OptionInstance
    {
        public OptionInstance(string id, params string[] arguments)
        {
            Id = id;
            Arguments = arguments;
        }

        public string Id { get; }

        public IReadOnlyList<string> Arguments { get; }
    }
}
