using System.Xml;

namespace ALVATRO.Framework.Parameters.Repositories
{
    /// <summary>
    /// Parameters provider that gets its parameter definitions from values
    /// found in an XML-file in the memory.
    /// </summary>
    public class MemoryParametersProvider : XmlParametersProviderBase
    {
        /// <summary>
        /// Keeps the document the base class builds, so callers can read or replace values
        /// directly.
        /// </summary>
        private XmlDocument document;

        public XmlDocument Document
        {
            get
            {
                return document;
            }
        }

        public MemoryParametersProvider()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes the parameter XML document with an empty root element.
        /// </summary>
        /// <param name="parametersXml">The parameter XML document.</param>
        protected override void InitializeParameterXmlDocument(XmlDocument parametersXml)
        {
            // Nothing is loaded; every instance starts with an empty root element.
            this.document = parametersXml;
            parametersXml.AppendChild(parametersXml.CreateElement("parametersValues"));
        }
        /// <summary>
        /// Values live only in memory and are lost when the process ends.
        /// </summary>
        protected override void SaveParameters(XmlDocument parametersXml)
        {
        }
    }
}
