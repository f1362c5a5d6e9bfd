using System.Collections.Generic;
using ALVATRO.ToolPattern.Logging.Analysis.Engine;

namespace ALVATRO.ToolPattern.Logging.Analysis.Configuration
{
    /// <summary>
    /// Defines a log analysis service configuration
    /// </summary>
    public interface ILogAnalysisConfiguration
    {
        /// <summary>
        /// Gets the collection of context definitions
        /// </summary>
        IEnumerable<IQueryContextDefinition> QueryContextDefinitions { get; }
    }
}
