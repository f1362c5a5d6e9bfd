/*
 * Translates Entity Framework and SQL Server data errors into the data layer's own exception
 * types. Handle tests in a fixed order: optimistic concurrency, entity validation, metadata, then
 * an EntityException wrapping a SqlException. It relays the first matching translation, and a
 * DataException fitting none becomes a generic DataAccessException. Anything not derived from
 * DataException is reported as not handled. HandleSqlException maps individual SQL error numbers
 * and returns null when none is known.
 */
using System;
using System.Data;
using System.Data.Entity.Validation;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using ALVATRO.ToolPattern.Data.Exceptions;
using ALVATRO.ToolPattern.ExceptionHandling;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.ToolPattern.Data.EF.Exceptions
{
    public class EFExceptionPolicy : IExceptionPolicy
    {
        #region IExceptionPolicy Members

        public HandlingResult Handle(Exception exception)
        {

            // is it a DataException?
            if (!(exception is DataException))
            {
                // Non-data exceptions come back as not handled, leaving the decision to the
                // caller.
                return HandlingResult.NotHandledResult();
            }

            // is it an optimistic concurrency exception?
            var ocex = exception as System.Data.Entity.Core.OptimisticConcurrencyException
                       ?? exception.InnerException as System.Data.Entity.Core.OptimisticConcurrencyException;

            // The concurrency exception is recognised directly or as the immediate inner exception
            // of a wrapper, one level deep only.
            if (ocex != null)
            {
                // Only the first conflicting state entry is reported; its entity set name and key
                // values go into the translated exception.
                ObjectStateEntry entry = (ocex.StateEntries != null) 
                    ? ocex.StateEntries.FirstOrDefault()
                    : null;

                if (entry != null)
                {
                    return HandlingResult.RelayedResult(new ALVATRO.ToolPattern.Data.Exceptions.OptimisticConcurrencyException(Messages.OptimisticConcurencyException,
                                                                                           entry.EntityKey.EntitySetName,
                                                                                           entry.EntityKey.EntityKeyValues,
                                                                                           exception));
                }

                // Without state entries the translation carries only the message and the original
                // exception.
                return HandlingResult.RelayedResult(new ALVATRO.ToolPattern.Data.Exceptions.OptimisticConcurrencyException(Messages.OptimisticConcurencyException, exception));
            }

            if (exception is DbEntityValidationException)
            {
                return
                    HandlingResult.RelayedResult(
                        new DataIntegrityViolationException(Messages.DbEntityValidationException,
                                                            exception));
            }

            // Metadata failures are treated as connection problems and keep the original message;
            // this test sits ahead of the general EntityException branch.
            if (exception is MetadataException)
            {
                return
                 HandlingResult.RelayedResult(
                     new DataConnectionException(exception.Message,
                                                  exception));
            }

            // is it an "inner" sql exception regarding the DB connection?
            if (exception is EntityException)
            {
                // Only a SqlException directly inside the EntityException is examined; if it
                // yields no mapped error, handling falls through to the generic
                // DataAccessException below.
                var sqlException = exception.InnerException as SqlException;
                if (sqlException != null)
                {
                    Exception handledException = HandleSqlException(sqlException, exception);
                    if (handledException != null)
                    {
                        return HandlingResult.RelayedResult(handledException);
                    }
                }
            }
            return HandlingResult.RelayedResult(new DataAccessException(Messages.EntityExceptionOccured,
                                                                        exception));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the errors in order and returns a translation for the first error whose number is
        /// mapped, logging and skipping unmapped ones; for errors numbered 50000 then 1205, 50000
        /// is logged and a DeadlockException is returned. With no mapped number the result is null.
        /// </summary>
        private Exception HandleSqlException(SqlException sqlException, Exception sourceException)
        {
            Exception exceptionToThrow;
            foreach (SqlError error in sqlException.Errors)
            {
                switch (error.Number)
                {
                    // 53, 2 and 4060 share one branch, and all three produce a
                    // DataConnectionException.
                    case 53:
                    case 2:
                        // a network error has occured
                    case 4060:
                        // invalid database connection error
                        exceptionToThrow = new DataConnectionException(error.Message, sourceException);
                        break;
                    case 547:
                        exceptionToThrow = new DataIntegrityViolationException(error.Message, sourceException);
                        break;
                    case 1205:
                        exceptionToThrow = new DeadlockException(error.Message, sourceException);
                        break;
                    case -2:
                        exceptionToThrow = new ALVATRO.ToolPattern.Data.Exceptions.TimeoutException(error.Message, sourceException);
                        break;
                    default:
                        {
                            Logger.Debug(LogConstants.LogSource, (uint)LogCategory.DataAccess,
                                0, string.Format("Could not map an sql error {0}", error.Number),
                                string.Empty);
                        }
                        // continue moves on to the next error, while break leaves the switch for
                        // the return below, ending the loop at the first match.
                        continue;
                }
                return exceptionToThrow;
            }
            return null;
        }

        #endregion
    }
}
