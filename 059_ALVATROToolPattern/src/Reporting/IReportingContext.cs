#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.IO;

#endregion

namespace ALVATRO.ToolPattern.Reporting
{
    /// <summary>
    /// Interface for ReportingContexts.
    /// </summary>
    public interface IReportingContext : IDisposable
    {
        /// <summary>
        /// Gets Reporting base URL.
        /// </summary>
        string BaseUrl { get; }

        /// <summary>
        /// Creates and returns a new FileStream for the file with the specified fileName.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>newly created FileStream.</returns>
        FileStream CreateFileStream(string fileName);

        /// <summary>
        /// Renders the template to the specified data stream.
        /// </summary>
        /// <param name="templateFileName">Name of template file.</param>
        /// <param name="dataStream">The data stream.</param>
        /// <param name="outputFormat">The outputFormat.</param>
        /// <param name="outputFilePath">The outputFilePath.</param>
        void Render(string templateFileName, Stream dataStream, OutputFormat outputFormat, string outputFilePath);
        /// <summary>
        /// Renders the template to the specified data stream.
        /// </summary>
        /// <param name="templateFileName">Name of template file.</param>
        /// <param name="dataFilePath">Path to the data file.</param>
        /// <param name="outputFormat">The output format.</param>
        /// <param name="outputFilePath">The outputFilePath.</param>
        void Render(string templateFileName, string dataFilePath, OutputFormat outputFormat, string outputFilePath);
        /// <summary>
        /// Renders the template to the specified data stream.
        /// </summary>
        /// <param name="templateFileName">Name of template file.</param>
        /// <param name="dataStream">The data stream.</param>
        /// <param name="outputFormat">The output format.</param>
        /// <param name="outputFilePath">The outputFilePath.</param>
        /// <param name="parameters">The parameters.</param>
        void Render(string templateFileName, Stream dataStream, OutputFormat outputFormat, string outputFilePath, IDictionary<string, object> parameters);
        /// <summary>
        /// Renders the template to the specified data stream.
		/// Inludes specified set of parameters in the output.
        /// </summary>
        /// <param name="templateFileName">Name of template file.</param>
        /// <param name="dataFilePath">Path to the data file.</param>
        /// <param name="outputFormat">The output format.</param>
        /// <param name="outputFilePath">The outputFilePath.</param>
        /// <param name="parameters">The parameters.</param>
        void Render(string templateFileName, string dataFilePath, OutputFormat outputFormat, string outputFilePath, IDictionary<string, object> parameters);
    }
}
