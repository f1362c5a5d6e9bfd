// Stand-in for the Ecrion Ultrascale renderer (not served by the package registry), written for this project.
// It renders nothing: Engine.Render refuses with a NotSupportedException.
using System.IO;

namespace Ecrion.Ultrascale
{
    /// <summary>
    /// The data a template is rendered with.
    /// </summary>
    public interface IDataSource
    {
    }

    /// <summary>
    /// XML data read from a stream.
    /// </summary>
    public class XmlDataSource : IDataSource
    {
        public XmlDataSource(Stream stream, Engine.InputFormat inputFormat)
        {
            Stream = stream;
            InputFormat = inputFormat;
        }

        public Stream Stream { get; private set; }

        public Engine.InputFormat InputFormat { get; private set; }
    }
}
