/*
 * Describes one file on disk as a data context: its path, its location inside the archive, its
 * media type and the provider that produced it.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System;
    using System.IO;

    public class FileDataContext : IDataContext
    {
        private readonly string source;

        public Uri RelativeUri { get; private set; }

        public string MediaType { get; private set; }

        public Stream SourceStream
        {
            get
            {
                // Each read of this property opens a new read-only stream on the file, so every
                // caller owns the stream it gets and must dispose it.
                return File.OpenRead(source);
            }
        }

        public IDataContentProvider Provider { get; private set; }

        public FileDataContext(string source, Uri relativeUri, string mediaType, IDataContentProvider dataContentProvider)
        {            
            this.source = source;
            this.RelativeUri = relativeUri;
            this.MediaType = mediaType;
            this.Provider = dataContentProvider;
        }

        /// <summary>
        /// Sets the media type to text/plain.
        /// </summary>
        public FileDataContext(string source, Uri relativeUri, IDataContentProvider dataContentProvider)
            : this(source, relativeUri, "text/plain", dataContentProvider)
        {            
        }
    }
}
