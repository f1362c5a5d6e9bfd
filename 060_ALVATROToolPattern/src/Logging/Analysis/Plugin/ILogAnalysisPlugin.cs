using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Logging.Analysis.Plugin
{
    /// <summary>
    /// Represents a log analysis access prototype.
    /// </summary>
    public interface ILogAnalysisPlugin
    {
        /// <summary>
        /// Instructs the log analysis plugin instance to connect and open the resource defined by <paramref name="from"/>. This definition may be file path, database URI.
        /// </summary>
        /// <param name="from">URI representing the resouce of the logging data</param>
        void OpenInput(string from);

        /// <summary>
        /// Returns a field list of existing fields in the log analysis resource.
        /// </summary>
        IList<IField> GetFields();

        /// <summary>
        /// Returns true if it has successfully moved the current post to the next available position, 
        /// otherwise false to indicate that the end of resource has been reached.
        /// </summary>
        bool ReadRecord();

        /// <summary>
        /// Gets the value of the field at the specified position.
        /// </summary>
        /// <param name="index">The index position of the requested field value</param>
        object GetValue(int index);

        /// <summary>
        /// Disposes connection and release the opened sources after analysis.
        /// </summary>
        /// <param name="abort">True to indicate an abnormal close, otherwise false</param>
        void CloseInput(bool abort);
    }
}
