/*
 * Renders a template and a data stream into an output stream in the chosen OutputFormat; the
 * template comes as a stream or as a file path.
 */
using System.Collections.Generic;
using System.IO;

namespace ALVATRO.ToolPattern.Reporting
{
    /// <summary>
    /// Defines method and properties for a reporting service.
    /// </summary>
    public interface IReportingService
    {
        /// <summary>
        /// The extension overloads in ReportingService pass null for parameters when the caller
        /// gives none.
        /// </summary>
        void Render(Stream templateStream, Stream dataStream, string baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<string, object> parameters);
        void Render(string templateFilePath, Stream dataStream, string baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<string, object> parameters);
    }
}
