using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using ALVATRO.ToolPattern.Logging.Analysis.Engine;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;

namespace ALVATRO.ToolPattern.Logging.Analysis
{
    /// <summary>
    /// Defines a log analysis service prototype
    /// </summary>
    public interface ILogAnalysisService
    {
        /// <summary>
        /// Returns all messages stored in the sources represented by <paramref name="queryContextCollection"/>,
        /// filtered by <paramref name="whereCondition"/>.
        /// </summary>
        /// <param name="queryContextCollection">Defines the sources from which to load and filter messages</param>
        /// <param name="whereCondition">Defines the filter expression</param>
        DataTable GetAll(
            IEnumerable<IQueryContext> queryContextCollection, Expression<Func<DataRow, bool>> whereCondition);

        /// <summary>
        /// Returns all the messages stored in the source represented by <paramref name="queryContext"/>,
        /// filtered by <paramref name="whereCondition"/>.
        /// </summary>
        /// <param name="queryContext">Defines a source to load and filter history messages from</param>
        /// <param name="whereCondition">Defines the filter expression</param>
        DataTable GetAll(IQueryContext queryContext, Expression<Func<DataRow, bool>> whereCondition);

        /// <summary>
        /// Returns the schema of message source represented by <paramref name="queryContext"/>.
        /// </summary>
        /// <param name="queryContext">Defines source from which to discover the schema</param>
        IList<IField> GetSchema(IQueryContext queryContext);
    }
}
