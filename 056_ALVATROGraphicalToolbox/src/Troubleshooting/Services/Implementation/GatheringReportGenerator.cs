/*
 * Collects timestamped lines describing the steps of a data gathering in memory. WriteReport then
 * writes them out as a single ASCII text block, which the archive stores under the fixed file
 * name.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System;
    using System.IO;
    using System.Text;

    public class GatheringReportGenerator : IGatheringReportGenerator
    {
        private const string ReportFileName = "dataGatheringReport.log";
        
        private readonly StringBuilder report;
        
        public string FileName
        {
            get
            {
                return ReportFileName;
            }
        }

        /// <summary>
        /// Initializes a new instance of the GatheringReportGenerator class.
        /// </summary>
        public GatheringReportGenerator()
        {
            this.report = new StringBuilder();
        }

        public void LogAction(string actionMessage, bool failure)
        {
            // A failed step gives a line such as "[time]: message [FAILED]", and any other step
            // ends with a trailing space instead. The time is DateTime.Now formatted by the
            // current culture.
            this.report.AppendLine(String.Format("[{0}]: {1} {2}", 
                                                DateTime.Now,
                                                actionMessage,
                                                failure ? "[FAILED]" : string.Empty));
        }

        public void LogAction(string actionMessage)
        {
            this.LogAction(actionMessage, false);
        }

        public void WriteReport(Stream targetStream)
        {
            var encoding = new ASCIIEncoding();
            // ASCII encoding turns any non-ASCII character in a message or path into '?'. The
            // bytes are written at the stream's current position, and the stream is neither
            // flushed nor closed.
            byte[] data = encoding.GetBytes(this.report.ToString());

            targetStream.Write(data, 0, data.Length);
        }

        public override string ToString()
        {
            return this.report.ToString();
        }
    }
}
