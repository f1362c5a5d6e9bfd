/*
 * Decorates entity provider services so every command definition they create, whether from a
 * prototype command or from a command tree, is wrapped in WrappedDbCommandDefinition. Manifest and
 * manifest token lookups pass through unchanged.
 */
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class WrappedDbProviderServices : DbProviderServices
    {
        private DbProviderServices innerServices;

        public WrappedDbProviderServices(DbProviderServices innerServices)
        {
            this.innerServices = innerServices;
        }

        public override DbCommandDefinition CreateCommandDefinition(DbCommand prototype)
        {
            return new WrappedDbCommandDefinition(innerServices.CreateCommandDefinition(prototype));
        }

        /// <summary>
        /// Only the command tree is forwarded to the inner services; the providerManifest argument
        /// is not passed on.
        /// </summary>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest,
                                                                         DbCommandTree commandTree)
        {
            return new WrappedDbCommandDefinition(innerServices.CreateCommandDefinition(commandTree));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return innerServices.GetProviderManifestToken(connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return innerServices.GetProviderManifest(manifestToken);
        }
    }
}
