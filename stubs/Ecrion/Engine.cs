// Stand-in for the Ecrion Ultrascale renderer (not served by the package registry), written for this project.
// It renders nothing: Engine.Render refuses with a NotSupportedException.
using System;
using System.IO;

namespace Ecrion.Ultrascale
{
    /// <summary>
    /// The rendering engine. The stand-in has no renderer: <see cref="Render"/> refuses.
    /// </summary>
    public class Engine
    {
        public enum OutputFormat
        {
            PDF,
            XLS,
            RTF
        }

        public enum InputFormat
        {
            NoInputFormat
        }

        public enum XsltEngine
        {
            UltrascaleXslt10
        }

        /// <summary>
        /// Refuses: the renderer is not part of this build. Nothing is written to <paramref name="outputStream"/>.
        /// </summary>
        public void Render(IDataSource dataSource, Stream outputStream, RenderingParameters parameters)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }

            if (outputStream == null)
            {
                throw new ArgumentNullException("outputStream");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            throw new NotSupportedException(string.Format("The Ecrion Ultrascale renderer is not part of this build: no {0} document can be rendered.", parameters.OutputFormat));
        }
    }
}
