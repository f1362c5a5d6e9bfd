/*
 * Implements generic read, add, update and delete over a DbContext, using its ObjectContext for
 * entity keys and deletion. Each method's main data work sits in a try that sends DataException to
 * a shared EFExceptionPolicy. The policy's result decides whether the original is rethrown or a
 * replacement is thrown; any other outcome raises an InvalidOperation exception, so a caught data
 * error is not swallowed. Add, Update and Delete each call SaveChanges once. Update and Delete act
 * on the tracked instance found by the passed object's key.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Linq;
using ALVATRO.ToolPattern.Data.EF.Exceptions;
using ALVATRO.ToolPattern.Data.Specification;
using ALVATRO.ToolPattern.ExceptionHandling;
using ALVATRO.ToolPattern.ServiceModel;

#endregion using

namespace ALVATRO.ToolPattern.Data.EF
{
    /// <summary>
    /// Implements a data service repository layer using <see cref="DbContext"/>
    /// </summary>
    public class EFDataService : DataServiceBase
    {
        /// <summary>
        /// Static, so one policy instance serves every EFDataService.
        /// </summary>
        private static readonly EFExceptionPolicy exceptionPolicy = new EFExceptionPolicy();

        public EFDataService(DbContext context)
        {
            Requires.NotNull(context, "context");

            DbContext = context;
        }

        public DbContext DbContext { get; private set; }

        /// <summary>
        /// The ObjectContext behind the DbContext, used for entity set metadata, key creation, key
        /// lookup and DeleteObject.
        /// </summary>
        private ObjectContext Context
        {
            get { return ((IObjectContextAdapter) DbContext).ObjectContext; }
        }

        public override IEnumerable<TData> GetAll<TData, TIdentifier>()
        {
            try
            {
                DbSet<TData> set = DbContext.Set<TData>();
                // ToList runs the query inside the try, so its failures reach the exception
                // policy.
                return set.ToList();
            }
            catch (DataException ex)
            {
                HandlingResult handlingResult = exceptionPolicy.Handle(ex);

                switch (handlingResult.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        // A bare throw keeps the original exception and its stack trace.
                        throw;
                    case HandlingPostAction.Throw:
                        throw handlingResult.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        public override TData GetById<TData, TIdentifier>(TIdentifier id)
        {
            try
            {
                DbSet<TData> set = DbContext.Set<TData>();
                var objectSet = Context.CreateObjectSet<TData>();
                EntitySet entitySet = objectSet.EntitySet;
                // Key member names in the entity model's order; this order decides the order of
                // values passed to Find.
                string[] keyProperties = entitySet.ElementType.KeyMembers.Select(k => k.Name).ToArray();
                if (keyProperties.Length == 1)
                {
                    return set.Find(id);
                }

                // For a composite key, id must expose a property for each key name, matched
                // ignoring case. With keys OrderId and LineNo and id = new { OrderId = 7, LineNo =
                // 2 }, Find receives 7 then 2.
                var paramValues = new object[keyProperties.Length];
                object param = id;

                PropertyDescriptorCollection paramDescriptors = TypeDescriptor.GetProperties(param);
                int i = 0;
                foreach (string keyName in keyProperties)
                {
                    PropertyDescriptor prop = paramDescriptors.Find(keyName, true);
                    object value = prop.GetValue(param);
                    paramValues[i++] = value;
                }

                return set.Find(paramValues);
            }
            catch (DataException ex)
            {
                HandlingResult handlingResult = exceptionPolicy.Handle(ex);

                switch (handlingResult.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw handlingResult.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        public override TData Add<TData, TIdentifier>(TData data)
        {
            // For reference types this rejects null; for value types it rejects the type's default
            // value.
            if (Equals(data, default(TData)))
            {
                throw ExceptionBuilder.ArgumentNotValid("data", Messages.ArgumentCouldNotBeDefault);
            }

            try
            {
                DbSet<TData> set = DbContext.Set<TData>();
                set.Add(data);

                DbContext.SaveChanges();
            }
            catch (DataException ex)
            {
                HandlingResult handlingResult = exceptionPolicy.Handle(ex);

                switch (handlingResult.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw handlingResult.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }

            return data;
        }

        public override void Update<TData, TIdentifier>(TData data)
        {
            if (Equals(data, default(TData)))
            {
                throw ExceptionBuilder.ArgumentNotValid("data", Messages.ArgumentCouldNotBeDefault);
            }

            ObjectSet<TData> objectSet = Context.CreateObjectSet<TData>();
            EntityKey entityKey = Context.CreateEntityKey(objectSet.EntitySet.Name, data);

            object disconnectedData;
            // TryGetObjectByKey checks the context's tracked entities before querying the store.
            // The exception for a missing object is raised outside the try, so it does not go
            // through the exception policy.
            if (!Context.TryGetObjectByKey(entityKey, out disconnectedData))
            {
                throw new OptimisticConcurrencyException(
                    string.Format(Messages.ObjectDoesNotLongerExists, data.GetType().Name));
            }

            try
            {
                DbEntityEntry entry = DbContext.Entry(disconnectedData);
                // Copies the passed object's values onto the tracked instance, then marks the
                // whole entry Modified so every property is written.
                entry.CurrentValues.SetValues(data);
                entry.State = EntityState.Modified;
                DbContext.SaveChanges();
            }
            catch (DataException ex)
            {
                HandlingResult handlingResult = exceptionPolicy.Handle(ex);

                switch (handlingResult.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw handlingResult.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        public override void Delete<TData, TIdentifier>(TData data)
        {
            if (Equals(data, default(TData)))
            {
                throw ExceptionBuilder.ArgumentNotValid("data", Messages.ArgumentCouldNotBeDefault);
            }

            ObjectSet<TData> objectSet = Context.CreateObjectSet<TData>();
            EntityKey entityKey = Context.CreateEntityKey(objectSet.EntitySet.Name, data);

            object disconnectedData;
            if (!Context.TryGetObjectByKey(entityKey, out disconnectedData))
            {
                throw new OptimisticConcurrencyException(
                    string.Format(Messages.ObjectDoesNotLongerExists, data.GetType().Name));
            }

            try
            {
                // Deletes the tracked instance found by key, so the passed object may be a
                // detached copy.
                Context.DeleteObject(disconnectedData);
                DbContext.SaveChanges();
            }
            catch (DataException ex)
            {
                HandlingResult handlingResult = exceptionPolicy.Handle(ex);

                switch (handlingResult.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw handlingResult.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }

        protected override IEnumerable<TData> GetBySpecification<TData, TIdentifier>(Specification<TData> specification)
        {
            if (specification.Predicate == null)
            {
                throw ExceptionBuilder.ArgumentNotValid("specification", Messages.MissingPredicate);
            }

            try
            {
                // The query runs only when the caller enumerates it, after this try has exited, so
                // the catch here covers only building the query.
                return DbContext.Set<TData>().Where(specification.Predicate).AsEnumerable();
            }
            catch (DataException ex)
            {
                HandlingResult handlingResult = exceptionPolicy.Handle(ex);

                switch (handlingResult.PostAction)
                {
                    case HandlingPostAction.Rethrow:
                        throw;
                    case HandlingPostAction.Throw:
                        throw handlingResult.ExceptionToThrow;
                    default:
                        throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
                }
            }
        }
    }
}
