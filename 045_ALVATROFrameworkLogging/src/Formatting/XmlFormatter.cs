/*
 * Encodes a log record as a single-line XML element named record, with one child per body field,
 * an optional messageParams list and an optional context element of ext entries. Reading parses
 * the text and sets record fields by child element name and ignores unknown names, so element
 * order does not matter. FillContext also accepts identity attributes on the context element when
 * they are present. Malformed XML throws XmlException, which is not a FormatException, so it
 * passes through the base Deserialize.
 */
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;

namespace ALVATRO.Framework.Logging.Formatting
{
    /// <summary>
    /// Represents a formatter using xml format
    /// </summary>
    public class XmlFormatter : LogFormatterBase
    {
        /// <summary>
        /// Get string out of log record
        /// </summary>
        /// <param name="record">In. Record to format</param>
        protected override string GetString(ILogRecord record)
        {
            // Record fields, parameters and context extensions are written; context identity
            // attributes are not.
            XElement root = AppendBody(record);
            AppendContext(record, root);
            // DisableFormatting writes the XML without indentation or added line breaks.
            return root.ToString(SaveOptions.DisableFormatting);
        }

        private static XElement AppendBody(ILogRecord record)
        {
            // XElement writes the timestamp through XmlConvert in an ISO 8601 form that
            // DateTimeOffset.Parse reads back.
            var result = new XElement("record",
                                            new XElement("time", record.TimeStamp),
                                            new XElement("seqId", record.SequenceId),
                                            new XElement("level", (int)record.Level),
                                            new XElement("category", record.Category),
                                            new XElement("eventId", record.EventId),
                                            record.ActivityId != null ? new XElement("activityId", record.ActivityId) : null,
                                            new XElement("message", record.Message),
                                            new XElement("messageId", record.MessageId));

            object[] parameters = record.MessageParams;
            // Null or empty parameters add no messageParams element, so MessageParams stays unset
            // when read.
            if (parameters != null && parameters.Length > 0)
            {
                var paramElement = new XElement("messageParams");
                foreach (object param in parameters)
                {
                    // Each parameter becomes element text, so every parameter reads back as a
                    // string.
                    paramElement.Add(new XElement("param", param));
                }
                result.Add(paramElement);
            }
            return result;
        }

        private static void AppendContext(ILogRecord record, XContainer root)
        {
            ILogContext context = record.Context;
            // Without a context, no context element is written and FillRecord leaves Context
            // unset.
            if (context == null)
            {
                return;
            }

            var contextElement = new XElement("context");
            // With a context but null extensions, an empty context element is still written, and
            // reading it creates an empty context.
            if (context.Extensions != null)
            {
                foreach (ILogExtension extension in context.Extensions)
                {
                    contextElement.Add(new XElement("ext",
                                                    new XAttribute("key", extension.Key),
                                                    new XElement("value", ExtractInnerExceptionString(extension.Message ?? String.Empty))
                        ));
                }
            }
            root.Add(contextElement);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int64.Parse(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.DateTimeOffset.Parse(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.Parse(System.String)", Justification = "ALVATRO Code")]
        protected override void FillRecord(ILogRecord record, string message)
        {
            // XElement.Parse throws XmlException on malformed text.
            IEnumerable<XElement> nodes = from element in XElement.Parse(message).Elements()
                                          select element;

            foreach (var node in nodes)
            {
                // Names are matched by local name only, and unknown elements are skipped.
                switch (node.Name.LocalName)
                {
                    case "time":
                        // DateTimeOffset.Parse and the integer parses use the current culture and
                        // throw FormatException on bad text, which Deserialize turns into an error
                        // record.
                        record.TimeStamp = DateTimeOffset.Parse(node.Value);
                        break;
                    case "seqId":
                        record.SequenceId = Int64.Parse(node.Value);
                        break;
                    case "level":
                        // The level is stored as its integer value, so any int casts back, even
                        // one that names no LogLevel member.
                        record.Level = (LogLevel)Int32.Parse(node.Value);
                        break;
                    case "category":
                        record.Category = node.Value;
                        break;
                    case "eventId":
                        record.EventId = Int32.Parse(node.Value);
                        break;
                    case "activityId":
                        record.ActivityId = node.Value;
                        break;
                    case "message":
                        record.Message = node.Value;
                        break;
                    case "messageId":
                        record.MessageId = node.Value;
                        break;
                    case "messageParams":
                        FillParams(node, record);
                        break;
                    case "context":
                        FillContext(node, record);
                        break;
                }
            }
        }

        private static void FillParams(XContainer container, ILogRecord record)
        {
            var parameters = new List<object>();
            foreach (var param in container.Elements())
            {
                // Every child is taken whatever its name, as a string.
                parameters.Add(param.Value);
            }
            // An empty messageParams element gives an empty array, not null.
            record.MessageParams = parameters.ToArray();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.Parse(System.String)", Justification = "ALVATRO Code")]
        private static void FillContext(XElement container, ILogRecord record)
        {
            var context = new LogContext();
            foreach (var attribute in container.Attributes())
            {
                switch (attribute.Name.LocalName)
                {
                    case "machine":
                        context.MachineName = attribute.Value;
                        break;
                    case "userDomain":
                        context.UserDomainName = attribute.Value;
                        break;
                    case "user":
                        context.UserName = attribute.Value;
                        break;
                    case "domain":
                        context.DomainName = attribute.Value;
                        break;
                    case "process":
                        context.ProcessName = attribute.Value;
                        break;
                    case "processId":
                        context.ProcessId = Int32.Parse(attribute.Value);
                        break;
                    case "thread":
                        context.ThreadName = attribute.Value;
                        break;
                    case "threadId":
                        context.ThreadId = Int32.Parse(attribute.Value);
                        break;
                    case "manThreadId":
                        context.ManagedThreadId = Int32.Parse(attribute.Value);
                        break;
                }
            }
            // Every child element counts as an extension, and a missing key attribute gives an
            // empty key.
            foreach (XElement extension in container.Elements())
            {
                var keyAttribute = extension.Attribute("key");
                var key = keyAttribute != null ? keyAttribute.Value : String.Empty;
                // Value concatenates the text of all descendants, so the text inside the value
                // child becomes the message.
                var msg = extension.Value ?? String.Empty;

                context.Extensions.Add(new FormatterLogExtension(key, msg));
            }
            record.Context = context;
        }
    }
}
