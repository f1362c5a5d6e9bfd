/*
 * Holds log adapters as attached extensions instead of writing records itself. LoadAll answers
 * only queries for the adapter type, filtering the attached extensions that are adapters with the
 * caller's condition. Writing a record raises LogWriteRequest with that record, so event handlers
 * do the actual output; with no handler attached, a record is dropped.
 */
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ALVATRO.Framework.Logging.Data
{
    public class ExtensibleLogRepository : LogRepositoryBase, IExtensibleObject<ExtensibleLogRepository>
    {
        #region .ctor

        public ExtensibleLogRepository()
        {
            Extensions = new ExtensionCollection<ExtensibleLogRepository>(this);
        }

        #endregion .ctor

        #region P&I

        public event EventHandler<LogRepositoryEventArgs> LogWriteRequest;

        #endregion P&I

        #region IExtensibleObject<ExtensibleLogRepository> Members

        public IExtensionCollection<ExtensibleLogRepository> Extensions { get; private set; }

        #endregion IExtensibleObject<ExtensibleLogRepository> Members

        #region Public

        public override ICollection<T> LoadAll<T>(Expression<Func<T, bool>> whereCondition)
        {
            // Queries for any other type, records included, get an empty array.
            if (typeof(T) == typeof(Adapters.ILogAdapter))
            {
                // The expression is compiled on every call because it filters in-memory
                // extensions, not a query source.
                Func<T, bool> condition = whereCondition.Compile();
                return (from ext in Extensions where ext is Adapters.ILogAdapter select (T)ext).Where(condition).ToReadOnlyCollection();
            }
            else
                return new T[0];
        }

        #endregion Public

        #region Protected

        protected internal override void WriteRecord(ILogRecord record)
        {
            OnLogWriteRequest(record);
        }

        protected virtual void OnLogWriteRequest(ILogRecord record)
        {
            // Reading the handler into a local first means a handler removed between the null
            // check and the call cannot cause a null reference.
            var handler = this.LogWriteRequest;
            if (handler != null)
                handler(this, new LogRepositoryEventArgs(record));
        }

        #endregion Protected
    }
}
