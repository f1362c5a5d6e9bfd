/*
 * Writes each saved record straight to the one log adapter given at construction. Loading keeps
 * the base behaviour, so it returns an empty collection.
 */
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Logging.Data
{
    public class DirectLogRepository : LogRepositoryBase
    {
        #region .ctor

        public DirectLogRepository(Adapters.ILogAdapter logAdapter)
        {
            Requires.NotNull(logAdapter, "logAdapter");
            LogAdapter = logAdapter;
        }

        #endregion .ctor

        #region Properties

        protected Adapters.ILogAdapter LogAdapter { get; private set; }

        #endregion Properties

        #region Protected

        protected internal override void WriteRecord(ILogRecord record)
        {
            // The base Save and SaveAll call this only for entities that are ILogRecord, so the
            // adapter never sees other objects.
            LogAdapter.Write(record);
        }

        #endregion Protected
    }
}
