// Stand-in for the platform's processed table: its columns and its rows, each with its time.
namespace Microsoft.Performance.SDK.Processing
{
    using System.Collections.Generic;

    public sealed class Table
    {
        public Table(TableDescriptor descriptor, string[] columns, IReadOnlyList<(long Time, string[] Values)> rows)
        {
            Descriptor = descriptor;
            Columns = columns;
            Rows = rows;
        }

        public TableDescriptor Descriptor { get; }

        public string[] Columns { get; }

        public IReadOnlyList<(long Time, string[] Values)> Rows { get; }
    }
}
