using System.Collections.Generic;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;

namespace ALVATRO.ToolPattern.Logging.Analysis.Engine
{
    /// <summary>
    /// Encapsulates all query dependencies required by a <see cref="ILogAnalysisEngine"/> for pre-configuraing query tasks.
    /// </summary>
    public interface IQueryContext
    {
        /// <summary>
        /// Gets the log analysis plugin instance used to system's analysis.
        /// </summary>
        ILogAnalysisPlugin LogAnalysisPlugin { get; }

        /// <summary>
        /// Represents the URI of the source for system analysis.
        /// </summary>
        string LogSourceUri { get; }

        /// <summary>
        /// Represents a list of selected log messages entry fields for analysis.
        /// </summary>
        IList<IField> SelectedFields { get; }
    }
}
