/*
 * Carries the text and parameter collection of a command about to run, so interceptors can read
 * both, rewrite the text and add parameters.
 */
using System.Data.Common;

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class CommandExecutionStatement
    {
        public CommandExecutionStatement(string commandText, DbParameterCollection parameters)
        {
            Requires.NotNull(commandText, "commandText");
            Requires.NotNull(parameters, "parameters");

            Parameters = parameters;
            CommandText = commandText;
        }

        public string CommandText { get; set; }

        public DbParameterCollection Parameters { get; private set; }
    }
}
