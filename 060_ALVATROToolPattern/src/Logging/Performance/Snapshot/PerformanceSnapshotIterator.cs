using System.Collections.Generic;

using ALVATRO.ToolPattern.Logging.Performance.Data;

namespace ALVATRO.ToolPattern.Logging.Performance.Snapshot
{
    /// <summary>
    /// Walks the records of a <see cref="PerformanceSnapshot"/>.
    /// </summary>
    public sealed class PerformanceSnapshotIterator
    {
        private readonly PerformanceLogRecord[] records;

        internal PerformanceSnapshotIterator(PerformanceLogRecord[] records)
        {
            this.records = records;
        }

        /// <summary>
        /// Returns every record of the snapshot, in the snapshot's order.
        /// </summary>
        public IEnumerable<PerformanceLogRecord> GetAllRecords()
        {
            foreach (PerformanceLogRecord record in records)
            {
                yield return record;
            }
        }
    }
}
