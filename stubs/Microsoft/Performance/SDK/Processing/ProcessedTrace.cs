// Stand-in for the platform's processed trace: its tables, marks, regions and lost events.
namespace Microsoft.Performance.SDK.Processing
{
    using System.Collections.Generic;

    /// <summary>
    /// Tables has a setter, which the controller uses to filter them.
    /// </summary>
    public sealed class ProcessedTrace
    {
        public ProcessedTrace(
            IReadOnlyList<Table> tables,
            IReadOnlyDictionary<string, long> marks,
            IReadOnlyDictionary<string, (long Start, long End)> regions,
            long lostEvents)
        {
            Tables = tables;
            Marks = marks;
            Regions = regions;
            LostEvents = lostEvents;
        }

        public IReadOnlyList<Table> Tables { get; set; }

        public IReadOnlyDictionary<string, long> Marks { get; }

        public IReadOnlyDictionary<string, (long Start, long End)> Regions { get; }

        public long LostEvents { get; }
    }
}
