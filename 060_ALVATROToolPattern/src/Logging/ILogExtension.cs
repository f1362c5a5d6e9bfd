namespace ALVATRO.ToolPattern.Logging
{
    /// <summary>
    /// Defines functionality for custom logging extensions.
    /// </summary>
    public interface ILogExtension
    {
        /// <summary>Gets the key related to log extension.</summary>
        /// <remarks>The key may be either the custom name or function name or in conjuction with meassage can identify the custom extension.</remarks>
        string Key { get; }

        /// <summary>
        /// Gets the message representing the extension.
        /// </summary>
        string Message { get; }
    }
}
