using System;

namespace ALVATRO.ToolPattern.Logging.Analysis.Plugin
{
    /// <summary>
    /// Represents a data log field entry.
    /// </summary>
    public interface IField : IEquatable<IField>
    {
        /// <summary>
        /// Gets the field internal or resource specific name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the field display name.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets the field data type.
        /// </summary>
        Type DataType { get; }
    }
}
