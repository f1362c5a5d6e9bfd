using System.IO;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    /// <summary>
    /// Data context used to handle the information returned by a provider.
    /// </summary>
    public interface IDataContext
    {
        /// <summary>
        /// Responsible data identifier.
        /// </summary>
        System.Uri RelativeUri { get; }
        /// <summary>
        /// Mime type.
        /// </summary>
        string MediaType { get; }

        /// <summary>
        /// Data item content.
        /// </summary>
        Stream SourceStream { get; }

        /// <summary>
        /// The <see cref="IDataContentProvider"/> of this instance.
        /// </summary>
        IDataContentProvider Provider { get; }
    }
}
