// Stand-in for the platform's description of a table that a processing source offers.
namespace Microsoft.Performance.SDK.Processing
{
    using System;

    public sealed class TableDescriptor
    {
        public TableDescriptor(Guid guid, string name, bool isMetadata)
        {
            Guid = guid;
            Name = name;
            IsMetadata = isMetadata;
        }

        public Guid Guid { get; }

        public string Name { get; }

        public bool IsMetadata { get; }
    }
}
