// Stand-in for the Ecrion Ultrascale renderer (not served by the package registry), written for this project.
// It renders nothing: Engine.Render refuses with a NotSupportedException.
using System.Collections;
using System.IO;

namespace Ecrion.Ultrascale
{
    /// <summary>
    /// A document template (XSLT) with its XSL parameters.
    /// </summary>
    public abstract class DocumentTemplate
    {
        protected DocumentTemplate(Hashtable parameters, Engine.XsltEngine xsltEngine)
        {
            Parameters = parameters;
            XsltEngine = xsltEngine;
        }

        public Hashtable Parameters { get; private set; }

        public Engine.XsltEngine XsltEngine { get; private set; }
    }

    /// <summary>
    /// A template read from a stream or a local file.
    /// </summary>
    public class LocalDocumentTemplate : DocumentTemplate
    {
        public LocalDocumentTemplate(Stream stream, Hashtable parameters, Engine.XsltEngine xsltEngine, string baseUrl, string name)
            : base(parameters, xsltEngine)
        {
            Stream = stream;
            BaseUrl = baseUrl;
            Name = name;
        }

        public LocalDocumentTemplate(string path, Hashtable parameters, Engine.XsltEngine xsltEngine)
            : base(parameters, xsltEngine)
        {
            Path = path;
        }

        public Stream Stream { get; private set; }

        public string Path { get; private set; }

        public string BaseUrl { get; private set; }

        public string Name { get; private set; }
    }
}
