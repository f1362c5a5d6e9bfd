using System;
using System.Data;
using System.Linq.Expressions;
using ALVATRO.ToolPattern.Logging.Analysis.Engine;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;

namespace ALVATRO.ToolPattern.Logging.Analysis.Data
{
    /// <summary>
    /// Represents a log storage access prototype
    /// </summary>
    public interface ILogRepository : IDisposable
    {
        /// <summary>
        /// Returns all the messages in the context of <paramref name="queryContext"/> that satisfies the expression,
        /// <paramref name="whereCondition"/>, and are contained by the given <c>DataTable</c> type.
        /// </summary>
        /// <param name="queryContext">Defines the source of messages</param>
        /// <param name="whereCondition">Defines the filter expression</param>
        /// <returns>Data table containing the messages returned by the query</returns>
        DataTable LoadAll(IQueryContext queryContext, Func<DataRow, bool> whereCondition);

        /// <summary>
        /// Returns all the messages in the context of <paramref name="queryContext"/> that satisfies the expression,
        /// <paramref name="whereCondition"/>, and are contained by the given <c>DataTable</c> type.
        /// </summary>
        /// <param name="queryContext">Defines the source of messages</param>
        /// <param name="whereCondition">Defines the filter expression</param>
        /// <returns>Data table containing the messages returned by the query</returns>
        DataTable LoadAll(IQueryContext queryContext, Expression<Func<DataRow, bool>> whereCondition);

        /// <summary>
        /// Returns the schema of the messages available in the source represented by <paramref name="queryContext"/>.
        /// </summary>
        /// <param name="queryContext">Defines the source from which to extract the schema</param>
        /// <returns>Schema definition of the resource the log resepository is pointing to</returns> 
       System.Collections.Generic.IList<IField> GetSchema(IQueryContext queryContext);
    }
}
