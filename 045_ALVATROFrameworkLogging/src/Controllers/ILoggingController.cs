/*
 * Generic data-access contract: GetAll returns entities of T that match a predicate expression,
 * and Add stores one entity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ALVATRO.Framework.Logging.Controllers
{
    public interface ILoggingController
    {
        IList<T> GetAll<T>(Expression<Func<T, bool>> whereCondition) where T : class;

        void Add<T>(T entity) where T : class;
    }
}
