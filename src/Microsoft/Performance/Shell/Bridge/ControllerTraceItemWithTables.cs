/*
 * Pairs a trace with the Guids of the tables the controller keeps after processing it; all other
 * tables of the trace are dropped.
 */
namespace Microsoft.Performance.Shell.Bridge
{
    using Microsoft.Performance.Shell.TraceLoading;
    using System;
    using System.Collections.Generic;

    /// <summary>A trace to load and the tables to keep of it.</summary>
    public sealed class ControllerTraceItemWithTables
    {
        public ControllerTraceItemWithTables(DataSourceWithOptions dataSource, IReadOnlyCollection<Guid> tables)
        {
            DataSource = dataSource;
            Tables = tables;
        }

        public DataSourceWithOptions DataSource { get; }

        /// <summary>
        /// For items with an equal DataSource, the controller's Load uses only the first item's
        /// list.
        /// </summary>
        public IReadOnlyCollection<Guid> Tables { get; }
    }
}
