using System;
using System.Collections.Generic;
using System.Data;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;

namespace ALVATRO.ToolPattern.Logging.Analysis.Engine
{
    /// <summary>
    /// Represents a query execution prototype
    /// </summary>
    public interface ILogAnalysisEngine : IDisposable
    {
        /// <summary>
        /// Executes the query against the resource defined by <paramref name="queryContext"/>, and
        /// filtered by <paramref name="whereCondition"/>
        /// </summary>
        /// <param name="queryContext">Defines the source of messages</param>
        /// <param name="whereCondition">Defines the filter expression</param>
        /// <returns>Data result of the query</returns>
        DataTable ExecuteQuery(IQueryContext queryContext, Func<DataRow, bool> whereCondition);

        /// <summary>
        /// Returns the list of available fields in the source represented by <paramref name="queryContext"/>.
        /// </summary>
        /// <param name="queryContext">Defines the source from which to extract the fields</param>
        /// <returns>A list of fields available in the source represented by <paramref name="queryContext"/></returns>
       System.Collections.Generic.IList<IField> GetSchema(IQueryContext queryContext);
    }
}
