// Stand-in for 7za.exe, the 7-Zip command-line archiver that AppConverter runs from its Resources folder. It hands
// its arguments on to the system's 7za (Debian package p7zip-full) and returns its exit code. The program builds
// Windows paths, so backslashes in the arguments become forward slashes (7-Zip reads both on Windows).
using System;
using System.Diagnostics;
using System.Linq;

namespace SevenZip
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var arguments = string.Join(" ", args.Select(a => Quote(a.Replace('\\', '/'))));
            var start = new ProcessStartInfo("7za", arguments) { UseShellExecute = false };
            try
            {
                using (var process = Process.Start(start))
                {
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("7za: " + e.Message);
                return 2;
            }
        }

        private static string Quote(string argument)
        {
            if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                return argument;
            return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
