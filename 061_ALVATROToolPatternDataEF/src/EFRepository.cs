/*
 * Implements the repository base on an Entity Framework DbContext. It reads through
 * DbContext.Set<TEntity>() and reaches the underlying ObjectContext for key metadata,
 * tracked-object lookup and state-manager queries. Add, Update and Delete only change what the
 * context tracks, raising the base class's changing and changed notifications around each change;
 * nothing here saves to the database. Each data operation catches DataException and passes it to
 * the policy. It then rethrows the original, throws the policy's translation, or raises an
 * invalid-operation error. Update and Delete first require the entity's key to resolve to an
 * existing object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using ALVATRO.ToolPattern.Data.EF.Exceptions;
using ALVATRO.ToolPattern.Data.Exceptions;
using ALVATRO.ToolPattern.Data.Specification;
using ALVATRO.ToolPattern.ExceptionHandling;
using ALVATRO.ToolPattern.Logging;


namespace ALVATRO.ToolPattern.Data.EF
{
/// <summary>
    /// Responsible for abstracting a pluggable data access strategy.
    /// </summary>
    public class EFRepository<TEntity, TIdentifier> : 
        RepositoryBase<TEntity, TIdentifier>
        where TEntity : class, IEntity<TIdentifier>
    {
        #region Data Members

        /// <summary>
        /// A static field in a generic class, so each closed TEntity/TIdentifier pair has its own
        /// policy instance, shared by every repository of that pair.
        /// </summary>
        private static readonly EFExceptionPolicy exceptionPolicy = new EFExceptionPolicy();

        #endregion

        #region Properties

        /// <summary>
        /// Every operation reads this property on each call, so assigning another context redirects
        /// all later calls to it.
        /// </summary>
        public DbContext DbContext
        {
            get;
            set;
        }

        private ObjectContext Context
        {
            get
            {
                // Casts on every access; the returned ObjectContext shares its state manager with
                // the DbContext, so entities tracked through one are visible through the other.
                return ((IObjectContextAdapter) DbContext).ObjectContext;
            }
        }

        #endregion

        #region Contructor

        /// <summary>
        /// Constructor for the repository
        /// </summary>
        /// <param name="context"></param>
        public EFRepository(DbContext context)
        {
             Requires.NotNull(context, "context");
            DbContext = context;
        }

        #endregion

        #region Repository Members

        /// <summary>
        /// 获取全部数据
        /// </summary>
        /// <returns>全部数据</returns>
        public override IEnumerable<TEntity> GetAll(FilterType filterType = FilterType.FilterCommitted)
        {
            try
            {
                // FilterAll answers from what the context tracks, including unsaved additions and
                // edits and leaving out pending deletes; any other value queries the store.
                if (filterType == FilterType.FilterAll)
                {
                    return GetCommittedAndChangedEntites();
                }
                else
                {
                    var set = DbContext.Set<TEntity>();
                    // ToList runs the query inside the try, so store errors are caught here rather
                    // than when the caller enumerates.
                    return set.ToList();
                }
            }
            catch (DataException ex)
            {
                //调用异常处理模块
                HandlingResult result = exceptionPolicy.Handle(ex);
                // Rethrow rethrows the original with its stack, Throw throws the policy's
                // translated exception, and any other post action becomes an invalid-operation
                // error, so the method never returns normally after a data error.
                switch (result.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw result.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        /// <summary>
        /// 根据条件获取数据
        /// </summary>
        /// <param name="specification">查询条件</param>
        /// <returns>筛选过的数据信息</returns>
        public override IEnumerable<TEntity> GetBySpecification(Specification<TEntity> specification, FilterType filterType = FilterType.FilterCommitted)
        {
            // A specification without a predicate is rejected before the try, so this argument
            // error does not pass through the exception policy.
            if (specification.Predicate == null)
            {
                throw ExceptionBuilder.ArgumentNotValid("specification", 
                    Messages.MissingPredicate);
            }

            try
            {
                IEnumerable<TEntity> entities;

                if (filterType == FilterType.FilterAll)
                {
                    // The tracked path compiles the expression and filters in memory with LINQ to
                    // Objects; the store path keeps it as an expression so Entity Framework
                    // translates it to SQL.
                    entities = GetCommittedAndChangedEntites().Where(specification.Predicate.Compile());
                }
                else
                {
                    entities = DbContext.Set<TEntity>().Where(specification.Predicate).AsEnumerable();
                }

                // Count enumerates the query now, so a store DataException is raised inside the
                // try and routed through the policy.
                entities.Count(); // forces a load

                return entities;
            }
            catch (DataException ex)
            {
                //调用异常处理模块
                HandlingResult result = exceptionPolicy.Handle(ex);
                switch (result.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw result.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        /// <summary>
        /// 根据Id获取数据信息
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>查询到的指定的Id数据</returns>
        public override TEntity GetById(TIdentifier id)
        {
            try
            {
                var set = DbContext.Set<TEntity>();

                // The ObjectSet serves only to read entity-set metadata, giving the key member
                // names in model order.
                var objectContext = Context.CreateObjectSet<TEntity>();
                var metadata = objectContext.EntitySet;

                var keyMembers = metadata.ElementType.KeyMembers.Select(k => k.Name).ToArray();
                // With a single key member, id is the key value itself and goes straight to Find.
                if (keyMembers.Length == 1)
                {
                    return set.Find(id);
                }

                // For a composite key, id must expose one property per key member, matched
                // case-insensitively, with values placed in key-member order; for key members
                // OrderId and LineNo and id new { orderId = 5, LineNo = 2 }, values becomes [5, 2]
                // and Find(5, 2) runs.
                var values = new object[keyMembers.Length];
                object toId = id;
                var idProperties = System.ComponentModel.TypeDescriptor.GetProperties(toId);
                var i = 0;
                foreach (var key in keyMembers)
                {
                    var property = idProperties.Find(key, true);
                    var keyValue = property.GetValue(toId);
                    values[i++] = keyValue;
                }
                // Find returns an entity the context already tracks without querying, otherwise
                // queries the store, and gives null when nothing matches.
                return set.Find(values);
            }
            catch (DataException ex)
            {
                //调用异常处理模块
                HandlingResult result = exceptionPolicy.Handle(ex);
                switch (result.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw result.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }

        }

        /// <summary>
        /// 实现数据的添加
        /// </summary>
        /// <param name="entity">装有添加数据的实体类</param>
        public override TEntity Add(TEntity entity)
        {
            // For a reference type default(TEntity) is null, so this rejects a null entity.
            if (object.Equals(entity, default(TEntity)))
            {
                throw ExceptionBuilder.ArgumentNotValid("data", Messages.ArgumentCouldNotBeDefault);
            }

            try
            {
                var set = DbContext.Set<TEntity>();

                // The changing notification comes before set.Add and the changed one after it; if
                // Add throws, only the changing notification has been raised.
                OnRepositoryChanging(RepositoryChangeType.Add, entity);
                // DbSet.Add only marks the entity Added in the context; the row is written when
                // the context saves.
                set.Add(entity);
                OnRepositoryChanged(RepositoryChangeType.Add, entity);
            }
            catch(DataException ex)
            {
                //调用异常处理模块
                HandlingResult result = exceptionPolicy.Handle(ex);
                switch (result.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw result.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }

            // Returns the same instance that was passed in, now tracked by the context.
            return entity;
        }

        /// <summary>
        /// Updates an existing Entity without saving it to the datastore.
        /// </summary>
        /// <param name="entity">The changed instance to update.</param>
        public override void Update(TEntity entity)
        {
            if (object.Equals(entity, default(TEntity)))
            {
                throw ExceptionBuilder.ArgumentNotValid("entity", Messages.ArgumentCouldNotBeDefault);
            }

            // An entity the context does not track reports Detached and passes; only one already
            // marked for deletion is refused.
            var state = DbContext.Entry(entity).State;

            if (state == EntityState.Deleted)
            {
                throw ExceptionBuilder.ArgumentNotValid("entity", Messages.ArgumentCouldNotBeUpdated);
            }

            var objectContext = Context.CreateObjectSet<TEntity>();

            // The key comes from the entity's key property values, so the passed instance may be a
            // detached copy of the stored row.
            var key = Context.CreateEntityKey(objectContext.EntitySet.Name, entity);

            object current;
            // TryGetObjectByKey checks the state manager first and then queries the store; no
            // match is reported as a concurrency conflict. These checks sit outside the try, so
            // their exceptions bypass the policy.
            if(!Context.TryGetObjectByKey(key, out current))
            {
                throw new ALVATRO.ToolPattern.Data.Exceptions.OptimisticConcurrencyException(Messages.ObjectDoesNotLongerExists, 
                    entity.GetType().Name, key);
            }

            try
            {
                OnRepositoryChanging(RepositoryChangeType.Update, entity);

                // Values are copied onto the tracked instance current rather than attaching the
                // passed entity, so the context never holds two objects with the same key.
                DbEntityEntry entry = DbContext.Entry(current);
                entry.CurrentValues.SetValues(entity);
                // Setting the state to Modified flags every property as changed, so the next save
                // writes all columns, not only those SetValues altered.
                entry.State = EntityState.Modified;

                OnRepositoryChanged(RepositoryChangeType.Update, entity);
            }
            catch (DataException ex)
            {
                //调用异常处理模块
                HandlingResult result = exceptionPolicy.Handle(ex);
                switch (result.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw result.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        /// <summary>
        /// Deletes an existing Entity without saving it to the datastore.
        /// </summary>
        /// <param name="entity">The instance that represents the Entity to delete.</param>
        public override void Delete(TEntity entity)
        {
            if (object.Equals(entity, default(TEntity)))
            {
                throw ExceptionBuilder.ArgumentNotValid("entity", Messages.ArgumentCouldNotBeDefault);
            }

            // As in Update, the key is built from the passed entity and resolved to the instance
            // the context holds, so a detached copy with the right key can be deleted.
            var objectContext = Context.CreateObjectSet<TEntity>();
            var key = Context.CreateEntityKey(objectContext.EntitySet.Name, entity);

            object current;
            if (!Context.TryGetObjectByKey(key, out current))
            {
                throw new ALVATRO.ToolPattern.Data.Exceptions.OptimisticConcurrencyException(Messages.ObjectDoesNotLongerExists,
                    entity.GetType().Name, key);
            }

            try
            {
                OnRepositoryChanging(RepositoryChangeType.Delete, entity);
                // DeleteObject marks the tracked instance Deleted; the row is removed when the
                // context saves.
                Context.DeleteObject(current);
                OnRepositoryChanged(RepositoryChangeType.Delete, entity);
            }
            catch (DataException ex)
            {
                //调用异常处理模块
                HandlingResult result = exceptionPolicy.Handle(ex);
                switch (result.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw result.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gives the context's view of TEntity rather than the store's. Loading the set pulls every
        /// stored row into the state manager. Entries that are Unchanged, Added or Modified are
        /// then taken, so unsaved additions appear and entities marked Deleted drop out.
        /// </summary>
        private IEnumerable<TEntity> GetCommittedAndChangedEntites()
        {
            var set = DbContext.Set<TEntity>();

            // The list is discarded; the call is made only for its side effect of attaching all
            // rows to the context.
            set.ToList();
            // The state manager holds entries for every type in the context, so OfType keeps only
            // TEntity instances.
            return Context.ObjectStateManager
                .GetObjectStateEntries(EntityState.Unchanged | EntityState.Added | EntityState.Modified)
                .Select(s => s.Entity)
                .OfType<TEntity>();
        }

        #endregion
    }


}
