/*
 * Extension overloads for IReportingService that let callers leave out the parameters dictionary
 * or give file paths instead of streams. Overloads without parameters forward null to the matching
 * full overload. Every overload taking an output path opens that file with FileMode.Create and
 * disposes it once the interface's Render returns or throws. Rendering itself happens only in the
 * interface's two Render methods.
 */
using System.Collections.Generic;
using System.IO;

namespace ALVATRO.ToolPattern.Reporting
{
    public static class ReportingService
    {
        /// <summary>
        /// The output stream is the caller's: it is neither opened nor disposed here.
        /// </summary>
        public static void Render(this IReportingService reportingService, Stream templateStream, Stream dataStream, string baseUrl, OutputFormat outputFormat, Stream outputStream)
        {
            Requires.NotNull(reportingService, "reportingService");

            reportingService.Render(templateStream, dataStream, baseUrl, outputFormat, outputStream, null);
        }

        /// <summary>
        /// Forwards null parameters to the stream-template overload, which opens the output file.
        /// </summary>
        public static void Render(this IReportingService reportingService, Stream templateStream, Stream dataStream, string baseUrl, OutputFormat outputFormat, string outputFilePath)
        {
            Render(reportingService, templateStream, dataStream, baseUrl, outputFormat, outputFilePath, null);
        }

        /// <summary>
        /// Forwards null parameters to the path-template overload, which opens the output file.
        /// </summary>
        public static void Render(this IReportingService reportingService, string templateFilePath, Stream dataStream, string baseUrl, OutputFormat outputFormat, string outputFilePath)
        {
            Render(reportingService, templateFilePath, dataStream, baseUrl, outputFormat, outputFilePath, null);
        }

        /// <summary>
        /// Forwards null parameters to the overload that opens both the data file and the output
        /// file.
        /// </summary>
        public static void Render(this IReportingService reportingService, string templateFilePath, string dataFilePath, string baseUrl, OutputFormat outputFormat, string outputFilePath)
        {
            Render(reportingService, templateFilePath, dataFilePath, baseUrl, outputFormat, outputFilePath, null);
        }

        /// <summary>
        /// The output file is opened with Create, which truncates any existing file, so only the
        /// rendered content remains in it.
        /// </summary>
        public static void Render(this IReportingService reportingService, Stream templateStream, Stream dataStream, string baseUrl, OutputFormat outputFormat, string outputFilePath, IDictionary<string, object> parameters)
        {
            Requires.NotNull(reportingService, "reportingService");

            // The template and data streams are not disposed here and stay with the caller; only
            // the output file stream is disposed.
            using (Stream outputStream = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write)) {
                reportingService.Render(templateStream, dataStream, baseUrl, outputFormat, outputStream, parameters);
            }
        }

        public static void Render(this IReportingService reportingService, string templateFilePath, Stream dataStream, string baseUrl, OutputFormat outputFormat, string outputFilePath, IDictionary<string, object> parameters)
        {
            Requires.NotNull(reportingService, "reportingService");

            using (Stream outputStream = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write)) {
                reportingService.Render(templateFilePath, dataStream, baseUrl, outputFormat, outputStream, parameters);
            }
        }

        public static void Render(this IReportingService reportingService, string templateFilePath, string dataFilePath, string baseUrl, OutputFormat outputFormat, string outputFilePath, IDictionary<string, object> parameters)
        {
            Requires.NotNull(reportingService, "reportingService");

            // The output file is created before the data file is opened, so a missing data file
            // throws only after the output file exists and has been emptied.
            using (Stream outputStream = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write)) {
                // The nested using closes the data file first, then the output file.
                using (Stream dataStream = new FileStream(dataFilePath, FileMode.Open, FileAccess.Read)) {
                    reportingService.Render(templateFilePath, dataStream, baseUrl, outputFormat, outputStream, parameters);
                }
            }
        }
    }
}
