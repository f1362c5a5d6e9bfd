/*
 * Declares one callback, ExecutingQuery, that receives a CommandExecutionStatement; implementers
 * decide what to do with it.
 */
namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public interface IDbCommandInterceptor
    {
        void ExecutingQuery(CommandExecutionStatement statement);
    }
}
