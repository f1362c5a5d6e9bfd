/*
 * Wraps a provider command so that every execution first passes its text and parameters through a
 * list of interceptors. Metadata, parameters, transaction, cancel, prepare and parameter creation
 * all delegate to the inner command. Only the connection is held on the wrapper; it must be a
 * WrappedDbConnection, whose inner connection is handed down. Each of the three execute paths
 * calls RaiseExecutingInterceptors before delegating, so the inner command runs whatever text the
 * interceptors leave behind.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ALVATRO.ToolPattern.Logging;

#endregion using

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    /// <summary>
    /// A wrapped <see cref="DbCommand"/> that allows to intercept 
    /// outgoing commands.
    /// </summary>
    public class WrappedDbCommand : DbCommand
    {
        /// <summary>
        /// Log category used when an interceptor throws.
        /// </summary>
        private const uint DbInterceptorFailedCategoryId = 8;

        private readonly IEnumerable<IDbCommandInterceptor> interceptors;
        private readonly DbCommand innerCommand;
        private WrappedDbConnection wrappedDbConnection;

        /// <summary>
        /// Installs a single AppendStatementDbCommandInterceptor, so commands created by the
        /// wrapping connection and by the command definition record DML history by default.
        /// </summary>
        public WrappedDbCommand(DbCommand innerCommand)
            : this(innerCommand, new List<IDbCommandInterceptor> {new AppendStatementDbCommandInterceptor()})
        {
        }

        public WrappedDbCommand(DbCommand innerCommand, IEnumerable<IDbCommandInterceptor> interceptors)
        {
            Requires.NotNull(innerCommand, "innerCommand");
            Requires.NotNull(interceptors, "interceptors");

            this.innerCommand = innerCommand;
            this.interceptors = interceptors;
        }

        public override void Prepare()
        {
            innerCommand.Prepare();
        }

        #region Command meta-data properties

        public override string CommandText
        {
            get { return innerCommand.CommandText; }
            set { innerCommand.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return innerCommand.CommandTimeout; }
            set { innerCommand.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return innerCommand.CommandType; }
            set { innerCommand.CommandType = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return innerCommand.UpdatedRowSource; }
            set { innerCommand.UpdatedRowSource = value; }
        }

        /// <summary>
        /// The getter returns the wrapper, not the inner command's connection. Any value that is
        /// not a WrappedDbConnection, including null, throws; otherwise the inner command is bound
        /// to the wrapped connection's Inner.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get { return wrappedDbConnection; }
            set
            {
                wrappedDbConnection = value as WrappedDbConnection;
                if (wrappedDbConnection == null)
                {
                    throw ExceptionBuilder.ArgumentNotExpectedType("DbConnection", typeof (WrappedDbCommand));
                }

                innerCommand.Connection = wrappedDbConnection.Inner;
            }
        }

        /// <summary>
        /// The statement built for the interceptors shares this collection, so a parameter added by
        /// an interceptor lands directly on the inner command.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection
        {
            get { return innerCommand.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return innerCommand.Transaction; }
            set { innerCommand.Transaction = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return innerCommand.DesignTimeVisible; }
            set { innerCommand.DesignTimeVisible = value; }
        }

        #endregion Command meta-data properties

        public override void Cancel()
        {
            innerCommand.Cancel();
        }

        protected override DbParameter CreateDbParameter()
        {
            return innerCommand.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            RaiseExecutingInterceptors();
            return innerCommand.ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            RaiseExecutingInterceptors();
            return innerCommand.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            RaiseExecutingInterceptors();
            return innerCommand.ExecuteScalar();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Requirement")]
        private void RaiseExecutingInterceptors()
        {
            // With no interceptors, no statement is built and the command text is left alone.
            if (interceptors.Count() == 0)
            {
                return;
            }

            var statement = new CommandExecutionStatement(CommandText, Parameters);
            foreach (var interceptor in interceptors)
            {
                // A throwing interceptor is logged as a warning and skipped; later interceptors
                // still run and the command still executes.
                try
                {
                    interceptor.ExecutingQuery(statement);
                }
                catch (Exception ex)
                {
                    Logger.Warning(LogConstants.LogSource, DbInterceptorFailedCategoryId,
                        ex.ToString(), "DbInterceptor");
                }
            }

            // Text changes exist only on the statement object until this write-back, so it must
            // come after every interceptor has run.
            CommandText = statement.CommandText;
        }
    }
}
