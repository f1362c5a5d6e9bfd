/*
 * Acts as a DbProviderFactory over SqlClientFactory that hands out a WrappedDbConnection for each
 * new connection and wraps any DbProviderServices found through its service lookup; other members
 * delegate. The shared Instance is the default factory of AppendStatementDbCommandInterceptor.
 */
#region using

using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

#endregion using

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class WrappedSqlConnectionFactoryProvider : DbProviderFactory, IServiceProvider
    {
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes",
            Justification = "Design")]
        public static readonly WrappedSqlConnectionFactoryProvider Instance = new WrappedSqlConnectionFactoryProvider();

        private readonly SqlClientFactory inner;

        /// <summary>
        /// An explicit static constructor keeps the type from being marked beforefieldinit, so
        /// Instance is created when the type is first used.
        /// </summary>
        static WrappedSqlConnectionFactoryProvider()
        {
        }

        public WrappedSqlConnectionFactoryProvider()
        {
            inner = SqlClientFactory.Instance;
        }

        public override DbCommandBuilder CreateCommandBuilder()
        {
            return inner.CreateCommandBuilder();
        }

        public override Boolean CanCreateDataSourceEnumerator
        {
            get { return inner.CanCreateDataSourceEnumerator; }
        }

        public override DbConnection CreateConnection()
        {
            return new WrappedDbConnection(this, inner.CreateConnection());
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return inner.CreateConnectionStringBuilder();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return inner.CreateDataAdapter();
        }

        public override DbParameter CreateParameter()
        {
            return inner.CreateParameter();
        }

        public override DbDataSourceEnumerator CreateDataSourceEnumerator()
        {
            return inner.CreateDataSourceEnumerator();
        }

        /// <summary>
        /// Only a DbProviderServices result is wrapped in WrappedDbProviderServices; other
        /// services, and null, are returned exactly as the inner factory gives them.
        /// </summary>
        public object GetService(Type serviceType)
        {
            object innerResult = ((IServiceProvider) inner).GetService(serviceType);
            var providerServices = innerResult as DbProviderServices;
            if (providerServices != null)
            {
                return new WrappedDbProviderServices(providerServices);
            }

            return innerResult;
        }
    }
}
