/*
 * Wraps a provider connection so that commands created from it are WrappedDbCommand instances and
 * the factory it reports is the wrapping provider. Connection string, state, opening, closing,
 * database switching and transactions are passed straight to the inner connection.
 * WrappedDbCommand reads that inner connection through Inner to run the real command.
 */
#region using

using System.Data;
using System.Data.Common;

#endregion using

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class WrappedDbConnection : DbConnection
    {
        private readonly DbConnection _inner;
        private readonly WrappedSqlConnectionFactoryProvider provider;

        public WrappedDbConnection(WrappedSqlConnectionFactoryProvider provider, DbConnection innerConnection)
        {
            Requires.NotNull(provider, "provider");
            Requires.NotNull(innerConnection, "innerConnection");

            this.provider = provider;
            _inner = innerConnection;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Inner.BeginTransaction(isolationLevel);
        }

        public override void Close()
        {
            Inner.Close();
        }

        /// <summary>
        /// Disposing the wrapper also disposes the inner connection, so the wrapper owns it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            Inner.Open();
        }

        protected override DbCommand CreateDbCommand()
        {
            // The inner connection creates the real command, which is then wrapped so its
            // executions pass through the interceptors.
            DbCommand command = Inner.CreateCommand();
            return new WrappedDbCommand(command);
        }

        // Properties

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database
        {
            get { return Inner.Database; }
        }

        public override ConnectionState State
        {
            get { return Inner.State; }
        }

        public override string DataSource
        {
            get { return Inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        /// <summary>
        /// Reports the wrapping factory rather than SqlClient's, so anything resolving a factory
        /// from this connection gets one that wraps new connections and provider services again.
        /// </summary>
        protected override DbProviderFactory DbProviderFactory
        {
            get { return provider; }
        }

        public DbConnection Inner
        {
            get { return _inner; }
        }
    }
}
