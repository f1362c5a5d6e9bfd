/*
 * Base for log repositories. Saving passes every entity that is an ILogRecord to the abstract
 * WriteRecord and quietly skips anything else. Loading returns an empty collection unless a
 * subclass overrides it.
 */
using ALVATRO.ToolPattern.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace ALVATRO.Framework.Logging.Data
{
    public abstract class LogRepositoryBase
    {
        #region Protected

        protected internal abstract void WriteRecord(ILogRecord record);

        #endregion Protected

        #region Public

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design concern")]
        public virtual ICollection<T> LoadAll<T>(Expression<Func<T, bool>> whereCondition) where T : class
        {
            return new T[0];
        }

        public virtual void Save<T>(T entity) where T : class
        {
            ProcessRecord(entity, r => WriteRecord(r));
        }

        public virtual int SaveAll<T>(IEnumerable<T> entities) where T : class
        {
            // Counts only the records actually written. For example, three records mixed with two
            // other objects give 3.
            int count = 0;
            foreach (var record in entities.OfType<ILogRecord>())
            {
                WriteRecord(record);
                count++;
            }
            return count;
        }

        private static void ProcessRecord<T>(T entity, Action<ILogRecord> process)
        {
            // Entities that are not records pass through with no error and no effect.
            var record = entity as ILogRecord;
            if (record != null)
                process(record);
        }

        #endregion Public
    }
}
