using System.IO;
using System.Xml;

namespace ALVATRO.Framework.Parameters.Repositories
{
    /// <summary>
    /// Parameters provider that gets its parameter definitions from values
    /// found in an XML-file on the disk.
    /// </summary>
    public class ReadOnlyFileParametersProvider : FileParametersProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyFileParametersProvider"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file where to look for parameter service values to load.</param>
        public ReadOnlyFileParametersProvider(string fileName)
            : base(fileName)
        {
        }

        /// <summary>
        /// Initializes the parameter XML document by loading the specified file.
        /// </summary>
        /// <param name="parametersXml">The parameter XML document.</param>
        protected override void InitializeParameterXmlDocument(XmlDocument parametersXml)
        {
            // A missing file gives an empty root, so lookups return null instead of throwing.
            if (File.Exists(FileName))
                parametersXml.Load(FileName);
            else
                parametersXml.AppendChild(parametersXml.CreateElement("parametersValues"));
        }
        /// <summary>
        /// Changes made through SetValue stay in memory and are never written to the file.
        /// </summary>
        protected override void SaveParameters(XmlDocument parametersXml)
        {
        }
    }
}
