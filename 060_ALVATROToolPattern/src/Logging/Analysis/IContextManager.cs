using System.Collections.Generic;
using ALVATRO.ToolPattern.Logging.Analysis.Engine;

namespace ALVATRO.ToolPattern.Logging.Analysis
{
    /// <summary>
    /// Defines a message context manager.
    /// </summary>
    public interface IContextManager
    {
        /// <summary>
        /// Gets the collection of configured query context definitions.
        /// </summary>
        IEnumerable<IQueryContextDefinition> QueryContextDefinitions { get; }
    }
}
