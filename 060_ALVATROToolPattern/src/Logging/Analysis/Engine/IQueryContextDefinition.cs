using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Logging.Analysis.Plugin;

namespace ALVATRO.ToolPattern.Logging.Analysis.Engine
{
    /// <summary>
    /// Represents a harness for query context type creation.
    /// </summary>
    public interface IQueryContextDefinition
    {
        /// <summary>
        /// Gets the context type
        /// </summary>
        Type ContextType { get; }

        /// <summary>
        /// Gets the display name
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Returns a <see cref="IQueryContext"/> instance based on definition of
        /// <paramref name="logSourceUri"/>and <paramref name="contextProperties"/>.
        /// </summary>
        /// <param name="logSourceUri">URI to the message source</param>
        /// <param name="contextProperties">Message source specific properties, which are defined by <see cref="GetPluginProperties"/></param>
        IQueryContext CreateContext(string logSourceUri, IEnumerable<IContextProperty> contextProperties);

        /// <summary>
        /// Creates a context instance based on a subset of existing fields in the source represented by <paramref name="logSourceUri"/>.
        /// </summary>
        /// <param name="logSourceUri">URI to the message source</param>
        /// <param name="contextProperties">Message source specific properties, which are defined by <see cref="GetPluginProperties"/></param>
        /// <param name="selectedFields">A subset of existing fields in the source represented by <paramref name="logSourceUri"/></param>
        IQueryContext CreateContext(string logSourceUri, IEnumerable<IContextProperty> contextProperties, IList<IField> selectedFields);

        /// <summary>
        /// Returns a list of logging source specific properties
        /// </summary>
        IEnumerable<IContextProperty> GetPluginProperties();
    }
}
