/*
 * Opens a datasheet PDF from the environment's datasheet folder in an external reader process, at
 * a given page.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.IO;

using MELSALIO.Common.Interface.Services;
using MELSALIO.Common.Interface.Application;


namespace MELSALIO.Common.Utilities
{
    public class PDFDatasheetService : IDatasheetService
    {

        public const string ADOBE_READER_PROCESS_FILE_NAME = "AcroRd32.exe";
        /// <inheritDoc />
        public void ShowDatasheet(string fileName, Int32 pageNumber)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            string path = Path.Combine(ApplicationContext.Environment.DatasheetPath, fileName);
            // Any failure to start the reader is swallowed, so ShowDatasheet never tells the
            // caller whether anything opened.
            try
            {
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo();
                process.StartInfo.FileName = ADOBE_READER_PROCESS_FILE_NAME;
                // For page 5 and file spec.pdf this yields /A "page=5=OpenActions" followed by the
                // quoted combined path; the invariant culture keeps the page number in plain
                // digits.
                process.StartInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "/A \"page={0}=OpenActions\" \"{1}\"", pageNumber, path);
                process.Start();
            }
            catch
            {
                //Nothing to do but we have to do this to avoid letting the test crash. Otherwise it could be analysed.
            }
        }
    }
}
