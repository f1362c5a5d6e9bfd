namespace ALVATRO.ToolPattern.Logging.Formatting
{
    using System.ComponentModel;

    /// <summary>
    /// Defines formatter type.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FormatterType
    {
        /// <summary>
        /// No formatter specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Binary formatter.
        /// </summary>
        Binary = 1,

        /// <summary>
        /// Delimited text formatter.
        /// </summary>
        DelimitedText = 2,

        /// <summary>
        /// XML formatter.
        /// </summary>
        Xml = 3
    }
}
