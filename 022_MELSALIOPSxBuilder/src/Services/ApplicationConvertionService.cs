using System;
using System.Diagnostics;
using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Services;

namespace MELSALIO.PSxBuilder.Utilities.Services
{
    /// <summary>
    /// Brings an unpacked project folder to the current format with the project converter program (AppConverter,
    /// part 012) next to the program: "-t folder" answers 1 when the folder needs converting, "-c folder" converts
    /// it in place and answers 1 when converted.
    /// </summary>
    public class ApplicationConvertionService : IApplicationConvertionService
    {
        private const string CONVERTER_FILE_NAME = "AppConverter.exe";
        private const int CONVERTER_SUCCESSFUL = 1;

        public IOperationResult Convert(IDirectoryEventArgs inputDirectoryPath)
        {
            if (inputDirectoryPath == null || inputDirectoryPath.Directory == null || !inputDirectoryPath.Directory.Exists)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_FILE_NOT_FOUND);

            string converter = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONVERTER_FILE_NAME);
            if (!File.Exists(converter))
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_CONVERSION);

            string folder = inputDirectoryPath.Directory.FullName;
            // A project already in the current format is left as it is: nothing was converted.
            if (RunConverter(converter, "-t", folder) != CONVERTER_SUCCESSFUL)
                return OperationResult.GetBadOperationResult("No conversion is required");

            if (RunConverter(converter, "-c", folder) != CONVERTER_SUCCESSFUL)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_CONVERSION);

            return OperationResult.GetGoodOperationResult();
        }

        private static int RunConverter(string converter, string option, string folder)
        {
            var startInfo = new ProcessStartInfo(converter, string.Format("{0} \"{1}\"", option, folder))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WorkingDirectory = Path.GetDirectoryName(converter)
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
