using System;

namespace ALVATRO.ToolPattern.Logging.Analysis.Engine
{
    /// <summary>
    /// Represents a definition of context values which are plugin agnostic
    /// </summary>
    public interface IContextProperty
    {
        /// <summary>
        /// Gets or sets the context property name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the context property CLR type
        /// </summary>
        Type Type { get; set; }

        /// <summary>
        /// Gets or sets the context property value
        /// </summary>
        object Value { get; set; }
    }
}
