/*
 * Encodes a log record as a length-prefixed binary block returned as Base64 text, and decodes such
 * text back into a record. Writing leaves four bytes at the start, writes the body fields and then
 * a context section, and finally fills those four bytes with the total length. Reading skips the
 * four bytes and reads the fields in exactly the same order. The Write and Read methods must
 * therefore change together, or every later field is misread.
 */
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;
using System;
using System.IO;

namespace ALVATRO.Framework.Logging.Formatting
{
    /// <summary>
    /// Represents a binary formatter
    /// </summary>
    public class BinaryFormatter : LogFormatterBase
    {
        protected override string GetString(ILogRecord record)
        {
            using (MemoryStream resultStream = new MemoryStream(1024))
            using (BinaryWriter notUsedWriter = new BinaryWriter(resultStream))
            {
                BinaryWriter writer = new BinaryWriter(resultStream);

                // Reserves the four-byte length prefix, so the body starts at offset 4.
                resultStream.Seek(4, SeekOrigin.Begin);
                WriteBody(writer, record);
                WriteContext(writer, record);

                // The position after the context is the total byte count including the prefix. For
                // example, 4 prefix bytes plus a 96-byte body give 100.
                int length = (int)resultStream.Position;
                resultStream.Seek(0, SeekOrigin.Begin);
                // Writes the length as an int into the four reserved bytes, then stops.
                writer.Write(length);

                // GetBuffer returns the whole internal array, which can be longer than the data,
                // so only the first length bytes are encoded.
                return Convert.ToBase64String(resultStream.GetBuffer(), 0, length);
            }
        }

        private static void WriteBody(BinaryWriter writer, ILogRecord record)
        {
            // The clock ticks and the offset ticks together let ReadBody rebuild the same
            // DateTimeOffset.
            writer.Write(record.TimeStamp.Ticks);
            writer.Write(record.TimeStamp.Offset.Ticks);
            writer.Write(record.SequenceId);
            writer.Write((int)record.Level);
            writer.Write(record.EventId);
            writer.Write(record.Category);
            // Null strings are written as empty, so they read back as empty strings rather than
            // null.
            writer.Write(record.ActivityId ?? String.Empty);
            writer.Write(record.Message ?? string.Empty);
            writer.Write(record.MessageId ?? string.Empty);

            object[] parameters = record.MessageParams;
            // Null and empty parameter arrays are both written as a zero count, and ReadBody then
            // leaves MessageParams unset.
            if (parameters != null && parameters.Length > 0)
            {
                writer.Write(parameters.Length);
                foreach (object param in parameters)
                {
                    // Each parameter is stored as its ToString text, so parameters read back as
                    // strings whatever their original type.
                    writer.Write(param != null ? param.ToString() : string.Empty);
                }
            }
            else
                writer.Write(0);
        }

        private static void WriteContext(BinaryWriter writer, ILogRecord record)
        {
            ILogContext context = record.Context;
            if (context != null)
            {
                // This flag tells ReadContext whether a context section follows.
                writer.Write(true);
                writer.Write(context.MachineName ?? string.Empty);
                writer.Write(context.UserDomainName ?? string.Empty);
                writer.Write(context.UserName ?? string.Empty);
                writer.Write(context.DomainName ?? string.Empty);
                writer.Write(context.ProcessName ?? string.Empty);
                writer.Write(context.ProcessId);
                writer.Write(context.ThreadName ?? string.Empty);
                writer.Write(context.ThreadId);
                writer.Write(context.ManagedThreadId);

                if (context.Extensions != null && context.Extensions.Count > 0)
                {
                    writer.Write(context.Extensions.Count);
                    foreach (ILogExtension extension in context.Extensions)
                    {
                        writer.Write(extension.Key);
                        // Line breaks in extension messages become spaces; keys are written
                        // unchanged.
                        writer.Write(ClearString(extension.Message ?? String.Empty));
                    }
                }
                else
                    writer.Write(0);
            }
            else
                writer.Write(false);
        }

        protected override void FillRecord(ILogRecord record, string message)
        {
            // Convert.FromBase64String throws FormatException on invalid text, and Deserialize in
            // the base class turns that into an error record.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(message)))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // The stored length is not read back; reading simply starts after it.
                stream.Seek(4, SeekOrigin.Begin);
                ReadBody(reader, record);
                ReadContext(reader, record);
            }
        }

        private static void ReadBody(BinaryReader reader, ILogRecord record)
        {
            long ticks = reader.ReadInt64();
            long offsetTicks = reader.ReadInt64();
            record.TimeStamp = new DateTimeOffset(ticks, new TimeSpan(offsetTicks));
            record.SequenceId = reader.ReadInt64();
            record.Level = (LogLevel)reader.ReadInt32();
            record.EventId = reader.ReadInt32();
            record.Category = reader.ReadString();
            record.ActivityId = reader.ReadString();
            record.Message = reader.ReadString();
            record.MessageId = reader.ReadString();
            int numParams = reader.ReadInt32();
            if (numParams > 0)
            {
                record.MessageParams = new object[numParams];
                for (int i = 0; i < numParams; i++)
                {
                    record.MessageParams[i] = reader.ReadString();
                }
            }
        }

        private static void ReadContext(BinaryReader reader, ILogRecord record)
        {
            bool hasContext = reader.ReadBoolean();
            if (!hasContext)
                return;

            // Object initializer members run in textual order, which matches the order
            // WriteContext writes them.
            var context = new LogContext
            {
                MachineName = reader.ReadString(),
                UserDomainName = reader.ReadString(),
                UserName = reader.ReadString(),
                DomainName = reader.ReadString(),
                ProcessName = reader.ReadString(),
                ProcessId = reader.ReadInt32(),
                ThreadName = reader.ReadString(),
                ThreadId = reader.ReadInt32(),
                ManagedThreadId = reader.ReadInt32()
            };

            // A zero count leaves the new context with no extensions.
            int numExtensions = reader.ReadInt32();
            for (int i = 0; i < numExtensions; i++)
            {
                string key = reader.ReadString();
                string msg = reader.ReadString();
                context.Extensions.Add(new FormatterLogExtension(key, msg));
            }

            record.Context = context;
        }
    }
}
