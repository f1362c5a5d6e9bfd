/*
 * Classifies a query as DML unless its text starts with select, ignoring case; leading whitespace
 * is not trimmed.
 */
using System;

namespace ALVATRO.ToolPattern.Data.EF.ChangeHistory
{
    public class MsSqlQueryAnalyzer : ISqlQueryAnalyzer
    {
        public bool HasDmlStatement(string query)
        {
            if (query.StartsWith("select", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }
    }
}
