/*
 * Rewrites each outgoing command the query analyzer treats as data-changing so that the same batch
 * also inserts a row recording the statement into a history table. WrappedDbCommand calls
 * ExecutingQuery before each execution. ExecutingQuery first renders a readable copy of the
 * statement with parameter values substituted and adds that copy as a new parameter. It then
 * replaces the command text with the original text followed by a guarded INSERT. The table name,
 * parameter factory and analyzer are fixed at construction.
 */
#region using

using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using ALVATRO.ToolPattern.Logging;

#endregion using

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class AppendStatementDbCommandInterceptor : IDbCommandInterceptor
    {
        /// <summary>
        /// {0} takes the history table name and {1} the parameter name; GetDate() stamps the row
        /// with the server's current time.
        /// </summary>
        private const string InsertStatement =
            "INSERT INTO [{0}] ([ExecutionTime], [ExecutionStatement]) VALUES (GetDate(), @{1})";

        private const string ExecStatementParameterName = "HistoryExecStatement";

        private readonly string historyTableName;

        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation",
            Justification = "Reviewed. Suppression is OK here.")]
        private readonly DbProviderFactory dbProviderFactory;

        private readonly ISqlQueryAnalyzer queryAnalyzer;

        /// <summary>
        /// Defaults to a table named ExecutionStatementsHistory, parameters made by the shared SQL
        /// Server wrapping factory, and MsSqlQueryAnalyzer.
        /// </summary>
        public AppendStatementDbCommandInterceptor()
            : this("ExecutionStatementsHistory", WrappedSqlConnectionFactoryProvider.Instance, new MsSqlQueryAnalyzer())
        {
        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation",
            Justification = "Reviewed. Suppression is OK here.")]
        public AppendStatementDbCommandInterceptor(string historyTableName, DbProviderFactory dbProviderFactory,
                                                   ISqlQueryAnalyzer queryAnalyzer)
        {
            Requires.NotNull(historyTableName, "historyTableName");
            Requires.NotNull(dbProviderFactory, "dbProviderFactory");
            Requires.NotNull(queryAnalyzer, "queryAnalyzer");

            this.historyTableName = historyTableName;
            this.dbProviderFactory = dbProviderFactory;
            this.queryAnalyzer = queryAnalyzer;
        }

        public void ExecutingQuery(CommandExecutionStatement statement)
        {
            // Commands the analyzer does not treat as DML pass through unchanged, and no parameter
            // is added.
            if (!queryAnalyzer.HasDmlStatement(statement.CommandText))
            {
                return;
            }

            // For 'DELETE FROM T WHERE Id = @p0' the result is that line, then BEGIN TRY, the
            // INSERT into [ExecutionStatementsHistory] using @HistoryExecStatement, END TRY, BEGIN
            // CATCH, END CATCH. Only the INSERT is inside the TRY, so its errors are swallowed by
            // the empty CATCH while errors of the original statement still surface.
            var commandTextBuilder = new StringBuilder();
            commandTextBuilder.AppendLine(statement.CommandText);
            commandTextBuilder.AppendLine("BEGIN TRY");
            commandTextBuilder.AppendLine(string.Format(InsertStatement, historyTableName, ExecStatementParameterName));
            commandTextBuilder.AppendLine("END TRY");
            commandTextBuilder.AppendLine("BEGIN CATCH");
            commandTextBuilder.Append("END CATCH");

            // Inject parameter values in statement execution statement
            string formattedExecStatement = GetFormattedExecutionStatement(statement);
            // Formatting happens while statement.CommandText is still the original and before this
            // parameter exists, so the recorded text holds neither the TRY block nor a
            // substitution of @HistoryExecStatement.
            DbParameter parameter = CreateParameter(ExecStatementParameterName, formattedExecStatement, DbType.String);
            statement.Parameters.Add(parameter);

            statement.CommandText = commandTextBuilder.ToString();
        }

        private string GetFormattedExecutionStatement(CommandExecutionStatement statement)
        {
            var commandTextBuilder = new StringBuilder(statement.CommandText);
            for (int i = statement.Parameters.Count - 1; i >= 0; i--)
            {
                var value = statement.Parameters[i];
                string name;
                // A name stored without the prefix, such as p0, is matched in the text as @p0.
                if (value.ParameterName.StartsWith("@"))
                {
                    name = value.ParameterName;
                }
                else
                {
                    name = string.Format("@{0}", value.ParameterName);
                }

                object content = value.Value;
                if (content is string || content is char)
                {
                    // Parameters are replaced from last to first, so a later name such as @p10 is
                    // replaced before an earlier prefix of it such as @p1, since Replace works on plain text.
                    commandTextBuilder.Replace(name, string.Format("'{0}'", content));
                }
                else if (content is DBNull || content == null)
                {
                    commandTextBuilder.Replace(name, "null");
                }
                else
                {
                    commandTextBuilder.Replace(name, content.ToString());
                }
            }

            return commandTextBuilder.ToString();
        }

        /// <summary>
        /// Uses the injected factory, so with the default constructor this is a SqlClient
        /// parameter.
        /// </summary>
        private DbParameter CreateParameter(string parameterName, object value, DbType type)
        {
            DbParameter parameter = dbProviderFactory.CreateParameter();
            parameter.ParameterName = parameterName;
            parameter.Value = value;
            parameter.DbType = type;
            return parameter;
        }
    }
}
