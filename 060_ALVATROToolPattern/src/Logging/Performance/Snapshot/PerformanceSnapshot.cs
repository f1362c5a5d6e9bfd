using System;

using ALVATRO.ToolPattern.Logging.Performance.Data;

namespace ALVATRO.ToolPattern.Logging.Performance.Snapshot
{
    /// <summary>
    /// Copy of the performance records at the time <see cref="PerformanceLogger.SaveSnapshot"/>
    /// was called; later samples do not change it.
    /// </summary>
    public sealed class PerformanceSnapshot
    {
        private PerformanceLogRecord[] records = new PerformanceLogRecord[0];

        internal PerformanceSnapshot(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets the name given to <see cref="PerformanceLogger.SaveSnapshot"/>.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets an iterator over the records, ordered by module, type, method, target and logging
        /// point.
        /// </summary>
        public PerformanceSnapshotIterator GetIterator()
        {
            return new PerformanceSnapshotIterator(records);
        }

        internal void SetRecords(PerformanceLogRecord[] copy)
        {
            Requires.NotNull(copy, "copy");

            Array.Sort(copy);
            records = copy;
        }
    }
}
