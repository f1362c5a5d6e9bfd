using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using ALVATRO.ToolPattern.Logging.Performance.Data;
using ALVATRO.ToolPattern.Logging.Performance.Snapshot;

namespace ALVATRO.ToolPattern.Logging.Performance
{
    /// <summary>
    /// Collects performance samples for the whole process and hands snapshots of them to the
    /// registered save actions.
    /// </summary>
    public static class PerformanceLogger
    {
        private static readonly PerformanceLog log = new PerformanceLog();
        private static readonly object syncObject = new object();
        private static readonly List<Action<PerformanceSnapshot>> saveActions = new List<Action<PerformanceSnapshot>>();

        /// <summary>
        /// Gets the number of timestamp ticks per second.
        /// </summary>
        public static double Frequency
        {
            get { return Stopwatch.Frequency; }
        }

        /// <summary>
        /// Takes a sample now, on the calling thread, for the given method and logging point.
        /// </summary>
        /// <param name="moduleName">The module of the method.</param>
        /// <param name="typeName">The type of the method.</param>
        /// <param name="methodName">The method.</param>
        /// <param name="targetName">The name or id of the target object; may be empty.</param>
        /// <param name="loggingPoint">Where in the call the sample is taken.</param>
        public static void AddSample(string moduleName, string typeName, string methodName, string targetName, LoggingPoint loggingPoint)
        {
            long timestamp = Stopwatch.GetTimestamp();
            PerformanceSample sample = new PerformanceSample(moduleName, typeName, methodName, targetName, loggingPoint,
                timestamp, Thread.CurrentThread.ManagedThreadId, GC.GetTotalMemory(false));

            log.AddSample(sample);
        }

        /// <summary>
        /// Takes a snapshot of the records and passes it to every save action, in the order they
        /// were added. The records are kept.
        /// </summary>
        /// <param name="name">The name of the snapshot.</param>
        public static void SaveSnapshot(string name)
        {
            PerformanceSnapshot snapshot = new PerformanceSnapshot(name);
            log.FillSnapshot(snapshot);

            Action<PerformanceSnapshot>[] actions;
            lock (syncObject)
            {
                actions = saveActions.ToArray();
            }

            foreach (Action<PerformanceSnapshot> action in actions)
            {
                action(snapshot);
            }
        }

        /// <summary>
        /// Adds an action that receives every saved snapshot.
        /// </summary>
        public static void AddSnapshotSaveAction(Action<PerformanceSnapshot> action)
        {
            Requires.NotNull(action, "action");

            lock (syncObject)
            {
                saveActions.Add(action);
            }
        }

        /// <summary>
        /// Drops the records collected so far.
        /// </summary>
        public static void Reset()
        {
            log.Clear();
        }
    }
}
