/*
 * Encodes a log record as delimited text. The first line holds category, message, message id, a
 * parameter count and the parameters. An optional second line holds key and value pairs from the
 * context extensions. Reading removes the line breaks, splits on the delimiters and takes tokens
 * by position, so the write and read layouts must match. Timestamp, level, sequence id, event id,
 * activity id and context identity fields are not written, so they do not survive a round trip.
 */
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace ALVATRO.Framework.Logging.Formatting
{
    public class DelimitedTextFormatter : LogFormatterBase
    {
        /// <summary>
        /// Written before a delimiter or escape char inside a value, so the value keeps its place
        /// on reading. Log text has no escape char, so a file written without one reads the same.
        /// </summary>
        private const char Escape = '\u001B';

        /// <summary>
        /// Separates values on writing and splits tokens on reading; the default constructor
        /// supplies a single semicolon.
        /// </summary>
        private readonly char[] delimiter;

        /// <summary>
        /// Create default instance of DelimitedTextFormatter
        /// </summary>
        public DelimitedTextFormatter() : this(new[] { ';' })
        {
        }

        /// <summary>
        /// Create instance of DelimitedTextFormatter with a specified delimiter char
        /// </summary>
        public DelimitedTextFormatter(char[] delimiter)
        {
            // Every char in the array acts as a separator on reading; values that contain one are
            // escaped when written.
            this.delimiter = delimiter;
        }

        #region ILogFormatter Members

        protected override string GetString(ILogRecord record)
        {
            var builder = new StringBuilder();
            AppendBody(builder, record);
            AppendContext(builder, record);
            return builder.ToString();
        }

        private void AppendBody(StringBuilder builder, ILogRecord record)
        {
            // A null category, message or message id is written as empty, and FillBody then leaves
            // that field unset.
            builder.Append(EscapeValue(record.Category));
            builder.Append(delimiter);
            builder.Append(EscapeValue(record.Message));
            builder.Append(delimiter);
            builder.Append(EscapeValue(record.MessageId));
            builder.Append(delimiter);

            var parameters = record.MessageParams;
            if (parameters != null && parameters.Length > 0)
            {
                // The count comes before the parameters so FillBody knows how many tokens to take.
                // For example, two parameters give "2;a;b;".
                builder.Append(parameters.Length);
                builder.Append(delimiter);
                foreach (object param in parameters)
                {
                    builder.Append(EscapeValue(param == null ? string.Empty : param.ToString()));
                    builder.Append(delimiter);
                }
            }
            else
            {
                // With no parameters, a zero count still takes the fourth token, which keeps every
                // later position fixed.
                builder.Append(0);
                builder.Append(delimiter);
            }
            // FillRecord strips this line break before splitting, so it only separates the two
            // lines in the stored text.
            builder.Append("\r\n");
        }

        private void AppendContext(StringBuilder builder, ILogRecord record)
        {
            ILogContext context = record.Context;
            // Without a context, or with null extensions, no second line is written.
            if (context != null && context.Extensions != null)
            {
                foreach (ILogExtension extension in context.Extensions)
                {
                    builder.Append(EscapeValue(extension.Key));
                    builder.Append(delimiter);
                    // The message is cut down by ExtractInnerExceptionString. An empty message
                    // gives null there, which EscapeValue writes as empty.
                    builder.Append(EscapeValue(ExtractInnerExceptionString(extension.Message ?? string.Empty)));
                    builder.Append(delimiter);
                }
                builder.Append("\r\n");
            }
        }

        private string EscapeValue(string value)
        {
            var builder = new StringBuilder();
            foreach (char token in value ?? string.Empty)
            {
                // For example, with ';' as delimiter, "a;b" is written as "a", the escape char,
                // ";", "b", so Split keeps it as one token.
                if (token == Escape || Array.IndexOf(this.delimiter, token) >= 0)
                {
                    builder.Append(Escape);
                }
                builder.Append(token);
            }
            return builder.ToString();
        }

        protected override void FillRecord(ILogRecord record, string message)
        {
            // Removing the line breaks joins the two lines. The body's trailing delimiter then
            // separates its last token from the first extension key.
            string[] tokens = Split(message.Replace("\r\n", ""));

            int totalMethodParams = FillBody(tokens, record);
            FillContext(tokens, record, totalMethodParams);
        }

        /// <summary>
        /// Splits at each delimiter like String.Split, but an escaped char is kept in its token.
        /// </summary>
        private string[] Split(string text)
        {
            var tokens = new List<string>();
            var token = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                // An escape char takes the next char literally, even a delimiter. An escape char
                // at the very end has no next char and falls through to the other branches.
                if (text[i] == Escape && i + 1 < text.Length)
                {
                    token.Append(text[++i]);
                }
                else if (Array.IndexOf(this.delimiter, text[i]) >= 0)
                {
                    tokens.Add(token.ToString());
                    token.Clear();
                }
                else
                {
                    token.Append(text[i]);
                }
            }
            // The text after the last delimiter always becomes a final token, which is empty when
            // the text ends with a delimiter.
            tokens.Add(token.ToString());
            return tokens.ToArray();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.Parse(System.String)", Justification = "ALVATRO Code")]
        private static int FillBody(string[] tokens, ILogRecord record)
        {
            // A body with no parameters already splits into five tokens, the last one empty, so
            // fewer tokens means the text is not in this layout. Deserialize catches the
            // FormatException.
            if (tokens.Length < 5)
                throw new FormatException();

            if (!string.IsNullOrEmpty(tokens[0]))
            {
                record.Category = tokens[0];
            }
            if (!string.IsNullOrEmpty(tokens[1]))
            {
                record.Message = tokens[1];
            }
            if (!string.IsNullOrEmpty(tokens[2]))
            {
                record.MessageId = tokens[2];
            }
            // An empty count token means no parameters; a non-numeric one makes Int32.Parse throw
            // FormatException.
            int totalMethodParams = String.IsNullOrEmpty(tokens[3]) ? 0 : Int32.Parse(tokens[3]);
            if (totalMethodParams > 0)
            {
                record.MessageParams = new object[totalMethodParams];
                for (int i = 0; i < totalMethodParams; i++)
                {
                    // Parameters start at token 4 and read back as strings.
                    record.MessageParams[i] = tokens[4 + i];
                }
            }
            return totalMethodParams;
        }

        private static void FillContext(string[] tokens, ILogRecord record, int messageParamsCount)
        {
            // Example: with two parameters and one extension, the tokens are c, m, id, 2, a, b, k,
            // v and a final empty one. The loop starts at 7 and pairs tokens 6 and 7 as key k and
            // value v.
            if (tokens.Length < 5 + messageParamsCount)
            {
                return;
            }

            // A context is created whenever this guard passes, even with no extension pairs, and
            // its identity fields keep their defaults.
            var context = new LogContext();

            for (int i = 5 + messageParamsCount; i < tokens.Length; i += 2)
            {
                context.Extensions.Add(new FormatterLogExtension(tokens[i - 1], tokens[i]));
            }

            record.Context = context;
        }
        #endregion ILogFormatter Members
    }
}
