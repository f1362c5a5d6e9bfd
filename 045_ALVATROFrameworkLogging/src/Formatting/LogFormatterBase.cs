/*
 * Provides the shared serialize and deserialize flow for log formatters. Serialize first replaces
 * line breaks with spaces in the message, message id and string parameters, then asks the subclass
 * for the text. Deserialize lets the subclass fill a new record; on a FormatException it returns a
 * substitute record describing the error instead of throwing. Two string helpers are shared with
 * subclasses for extension messages.
 */
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Service;
using System;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.Framework.Logging.Formatting
{
    /// <summary>
    /// Represents an implementation of ILogFormatter
    /// </summary>
    public abstract class LogFormatterBase : ILogFormatter
    {
        protected LogFormatterBase()
        {
        }

        #region ILogFormatter Members

        /// <summary>
        /// Serialize record into string
        /// </summary>
        /// <param name="record">In. Record being formatted</param>
        public string Serialize(ILogRecord record)
        {
            // Changes the caller's record in place, so the caller sees the cleaned strings after
            // serializing.
            ClearRecord(record);
            return GetString(record);
        }

        private static void ClearRecord(ILogRecord record)
        {
            record.Message = ClearString(record.Message);
            record.MessageId = ClearString(record.MessageId);

            if (record.MessageParams != null)
            {
                for (int i = 0; i < record.MessageParams.Length; i++)
                {
                    // Only string parameters are cleaned here; other objects are turned into text
                    // later by each subclass.
                    var paramString = record.MessageParams[i] as string;
                    if (paramString != null)
                        record.MessageParams[i] = ClearString(paramString);
                }
            }
        }

        protected static string ClearString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                // Null or empty input is returned unchanged.
                return str;
            }
            else
            {
                char[] tokens = new char[str.Length];
                int count = 0;
                foreach (char token in str)
                {
                    // Each CR or LF becomes one space, so a CRLF pair becomes two spaces and the
                    // length stays the same.
                    tokens[count++] = token == '\r' || token == '\n' ? ' ' : token;
                }
                return new string(tokens);
            }
        }

        protected static string ExtractInnerExceptionString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                // Both null and empty input give null.
                return null;
            }

            int indexEnd = 0;
            int indexBegin = 0;
            string innerExceptionString = String.Empty;

            // If an end marker "--- " comes before any "-->", the text before it is kept.
            // Otherwise, if "-->" appears after position 0, the search repeats on the text after
            // it. Example: "A --> B --- End" recurses on " B --- End" and returns " B ".
            if (SearchEndInnerException(str, out indexEnd, out indexBegin))
                innerExceptionString = str.Remove(indexEnd);
            else if (indexBegin > 0)
                innerExceptionString = ExtractInnerExceptionString(str.Substring(indexBegin + 3));

            // Neither marker is present, so the whole string is returned. Text that starts with
            // "-->" and has no earlier end marker gives an empty string.
            if (indexBegin == -1 && indexEnd == -1)
                innerExceptionString = str;

            return innerExceptionString;
        }

        private static bool SearchEndInnerException(string str, out int indexEnd, out int indexBegin)
        {
            var inner = "-->";
            var endInner = "--- ";

            indexEnd = str.IndexOf(endInner);
            indexBegin = str.IndexOf(inner);

            // Returns true only when "--- " exists and comes before the first "-->", or when there
            // is no "-->" at all.
            if (indexEnd != -1)
            {
                if (indexEnd < indexBegin || indexBegin == -1)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Get string out of log record
        /// </summary>
        /// <param name="record">In. Record to format</param>
        protected abstract string GetString(ILogRecord record);

        /// <summary>
        /// Deserialize message into record
        /// </summary>
        /// <param name="message">In. Message to deserialize</param>
        public ILogRecord Deserialize(string message)
        {
            // Any FormatException from the subclass discards the partly filled record. The
            // replacement's category marks a deserialization error and its message is the
            // exception text. Other exception types propagate to the caller.
            var result = new LogRecord();
            try
            {
                FillRecord(result, message);
            }
            catch (FormatException fex)
            {
                result = new LogRecord
                    {
                        TimeStamp = DateTimeOffset.Now,
                        Category = "Deserialization error",
                        Message = fex.Message
                    };
            }
            return result;
        }

        /// <summary>
        /// Fill record
        /// </summary>
        protected abstract void FillRecord(ILogRecord record, string message);

        #endregion ILogFormatter Members
    }
}
