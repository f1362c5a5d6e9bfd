/*
 * Adapts a log repository to the controller interface. Reads go through the repository's LoadAll
 * and writes go through its Save, with no filtering of its own.
 */
using ALVATRO.ToolPattern;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ALVATRO.Framework.Logging.Controllers
{
    public class LoggingController : ILoggingController
    {
        private readonly Data.LogRepositoryBase repository;

        public LoggingController(Data.LogRepositoryBase repository)
        {
            Requires.NotNull(repository, "repository");

            this.repository = repository;
        }

        #region ILoggingController Members

        public IList<T> GetAll<T>(Expression<Func<T, bool>> whereCondition) where T : class
        {
            // ToList builds a new list from the repository's collection, so the caller can change
            // the result without touching the repository.
            return repository.LoadAll(whereCondition).ToList<T>();
        }

        public void Add<T>(T entity) where T : class
        {
            repository.Save(entity);
        }

        #endregion ILoggingController Members
    }
}
