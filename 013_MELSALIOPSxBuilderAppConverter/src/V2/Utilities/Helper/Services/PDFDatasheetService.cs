/*
 * Opens a datasheet PDF at a given page by starting the Adobe Reader executable with open-action
 * arguments, resolving the file name against the environment's datasheet folder. A null or empty
 * name does nothing.
 */
using System.Diagnostics;
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Services;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Services
{
    public class PDFDatasheetService : IDatasheetService
    {
        public const string ADOBE_READER_PROCESS_FILE_NAME = "AcroRd32.exe";

        public void ShowDatasheet ( string fileName , int pageNumber )
        {
            if (string.IsNullOrEmpty(fileName)) return;
            // Path.Combine returns fileName unchanged when it is already rooted, so an absolute
            // path bypasses DatasheetPath.
            string datasheetFilePath = Path.Combine ( ApplicationContext.Environment.DatasheetPath , fileName );
            // Any failure to build or start the process, such as the executable not being found,
            // is swallowed by the empty catch, so the call returns silently.
            try
            {
                var pProcess = new Process ();
                pProcess.StartInfo = new ProcessStartInfo ();
                pProcess.StartInfo.FileName = ADOBE_READER_PROCESS_FILE_NAME;
                // For page 3 of spec.pdf this yields: /A "page=3=OpenActions"
                // "<DatasheetPath>\spec.pdf".
                pProcess.StartInfo.Arguments = string.Format ( "/A \"page={0}=OpenActions\" \"{1}\"" , pageNumber , datasheetFilePath );
                pProcess.Start ();
            }
            catch { }
        }
    }
}
