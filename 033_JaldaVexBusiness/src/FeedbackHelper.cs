using System;
using System.Xml.Linq;

namespace JaldaVex.Business
{
    /// <summary>
    /// <para>Helper class that retrieve the context of a feedback message.</para>
    /// </summary>
    public static class FeedbackHelper
    {
        /// <summary>
        /// <para>Method that constructs an input in the style of FeedBackMessageContext.xsd from a source and a message, with no navigation point.</para>
        /// </summary>
        /// <param name="source">location of the generation of this context</param>
        /// <param name="message">description of the message that follows from this context</param>
        /// <returns>context inside an xml format</returns>
        public static string BuildTrace(string source, string message)
        {
            return BuildTrace(source, message, null, null);
        }

        /// <summary>
        /// <para>Method that constructs an input in the style of FeedBackMessageContext.xsd from three strings.</para>
        /// </summary>
        /// <param name="source">location of the generation of this context</param>
        /// <param name="message">description of the message that follows from this context</param>
        /// <param name="pathItemNames">names for the pathElements</param>
        /// <param name="pathItemValues">path elements</param>
        /// <returns>context inside an xml format</returns>
        public static string BuildTrace(string source, string message, string[] pathItemNames, string[] pathItemValues)
        {
            DateTimeOffset dt = DateTimeOffset.Now;
            // Build the FeedbackMessageContext
            XElement fd = new XElement(
                FeedbackTags.FeedbackData,
                new XAttribute(FeedbackTags.TimeStamp, dt),
                new XElement(FeedbackTags.Source, new XAttribute(FeedbackTags.AttributeId, source)),
                new XElement(FeedbackTags.Message, message));
            // Names without values are rejected, but values with no names are ignored and no
            // navigation point is written.
            if (pathItemNames != null && pathItemNames.Length > 0)
            {
                if (pathItemValues == null || pathItemNames.Length != pathItemValues.Length)
                {
                    throw new Exception(Messages.ErrorNamesDoNotMatchValues);
                }

                XElement path = new XElement(FeedbackTags.Path);
                for (int i = 0; i < pathItemNames.Length; i++)
                {
                    XElement pi = new XElement(
                        FeedbackTags.PathItem,
                        new XAttribute(FeedbackTags.AttributeName, pathItemNames[i]),
                        pathItemValues[i]);

                    path.Add(pi);
                }

                XElement defaultNavPoint = new XElement(FeedbackTags.NavigationPoint, path);
                fd.Add(defaultNavPoint);
            }

            // The timestamp carries the local offset, so traces from different machines stay
            // comparable.
            return fd.ToString();
        }
    }
}
