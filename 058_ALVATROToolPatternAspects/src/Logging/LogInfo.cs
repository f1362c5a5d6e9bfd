/*
 * Carries everything one woven logging call needs: source, level, category, event id, message text
 * or id with its parameters, and whether and how the message is protected.
 */
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class LogInfo
    {
        public string LogSourceName { get; set; }

        public LogLevel Level { get; set; }

        public uint Category { get; set; }

        public int EventId { get; set; }

        public string Message { get; set; }

        public string MessageId { get; set; }

        public string[] MessageParams { get; set; }

        public bool Protected { get; set; }

        public string EncryptionAlgorithm { get; set; }
    }
}
