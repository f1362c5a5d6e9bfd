/*
 * Wraps the command definition produced by the entity provider services so each command it creates
 * is a WrappedDbCommand carrying the default history interceptor.
 */
using System.Data.Common;
using System.Data.Entity.Core.Common;

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class WrappedDbCommandDefinition : DbCommandDefinition
    {
        private readonly DbCommandDefinition innerDefinition;

        public WrappedDbCommandDefinition(DbCommandDefinition innerDefinition)
        {
            this.innerDefinition = innerDefinition;
        }

        public override DbCommand CreateCommand()
        {
            return new WrappedDbCommand(innerDefinition.CreateCommand());
        }
    }
}
