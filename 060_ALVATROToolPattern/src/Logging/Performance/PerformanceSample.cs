namespace ALVATRO.ToolPattern.Logging.Performance
{
    /// <summary>
    /// One measurement taken at a logging point of a method: where, when (timestamp in
    /// <see cref="PerformanceLogger.Frequency"/> ticks), on which thread and with how much memory.
    /// </summary>
    public sealed class PerformanceSample
    {
        internal PerformanceSample(string moduleName, string typeName, string methodName, string targetName, LoggingPoint loggingPoint, long timestamp, int threadId, long memory)
        {
            ModuleName = moduleName;
            TypeName = typeName;
            MethodName = methodName;
            TargetName = targetName;
            LoggingPoint = loggingPoint;
            Timestamp = timestamp;
            ThreadId = threadId;
            Memory = memory;
        }

        public string ModuleName { get; private set; }

        public string TypeName { get; private set; }

        public string MethodName { get; private set; }

        public string TargetName { get; private set; }

        public LoggingPoint LoggingPoint { get; private set; }

        /// <summary>
        /// High-resolution timestamp; divide a difference by <see cref="PerformanceLogger.Frequency"/>
        /// to get seconds.
        /// </summary>
        public long Timestamp { get; private set; }

        public int ThreadId { get; private set; }

        /// <summary>
        /// Bytes allocated on the managed heap when the sample was taken.
        /// </summary>
        public long Memory { get; private set; }
    }
}
