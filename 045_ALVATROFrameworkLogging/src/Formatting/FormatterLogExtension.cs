/*
 * Holds a key and message pair, set once at construction, that the formatters create when reading
 * context extensions back.
 */
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Logging.Formatting
{
    /// <summary>
    /// Represent a log extension
    /// </summary>
    public class FormatterLogExtension : ILogExtension
    {
        public FormatterLogExtension(string key, string message)
        {
            Key = key;
            Message = message;
        }

        #region ILogExtension Members

        public string Key { get; private set; }

        public string Message { get; private set; }

        #endregion ILogExtension Members
    }
}
