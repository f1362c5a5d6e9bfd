/*
 * Reports whether an offline licence manager is installed: it reads a determinant value from the
 * registry, reads the install path from a key named by that determinant, and checks that the
 * folder holds LicenseManager.exe. The first result is cached in a static field and returned by
 * every later read.
 */
using System;
using System.IO;
using System.IO.Compression;
using Microsoft.Win32;

namespace ALVATRO.Workbench.Hosting.Licensing.Controllers
{
    public static class Offline
    {
        private const String Executable = "LicenseManager.exe";
        private const String Wow6432Node = @"\Wow6432Node";
        /// <summary>
        /// {0} takes the Wow6432Node segment on 64-bit Windows and is empty otherwise; in PathKey,
        /// {1} takes the determinant value.
        /// </summary>
        private const String DeterminantKey = @"HKEY_LOCAL_MACHINE\SOFTWARE{0}\Zallanex Electric\License Manager";
        private const String DeterminantName = "determinant";
        private const String PathKey = @"HKEY_LOCAL_MACHINE\SOFTWARE{0}\Zallanex Electric\License Manager\{1}\Install";
        private const String PathName = "Path";
        /// <summary>
        /// Null until Available is first read, then fixed for the process lifetime, so later
        /// installs or removals go unseen.
        /// </summary>
        private static Boolean? available;

        public static Boolean Available
        {
            get
            {
                if (available.HasValue)
                {
                    return available.Value;
                }

                // Registry.GetValue returns null for a missing key or value, and the cast turns
                // non-string data into null, so both count as unavailable.
                String determinant = Registry.GetValue(String.Format(Offline.DeterminantKey,
                                                       Environment.Is64BitOperatingSystem == true ? Offline.Wow6432Node : String.Empty),
                                                       Offline.DeterminantName, null) as String;
                if (String.IsNullOrEmpty(determinant))
                {
                    available = false;
                    return false;
                }

                String path = Registry.GetValue(String.Format(Offline.PathKey,
                                                Environment.Is64BitOperatingSystem == true ? Offline.Wow6432Node : String.Empty,
                                                determinant),
                                                Offline.PathName, null) as String;
                if (String.IsNullOrEmpty(path))
                {
                    available = false;
                    return false;
                }

                if (Directory.Exists(path) == true && File.Exists(Path.Combine(path, Executable)) == true)
                {
                    available = true;
                    return true;
                }
                else
                {
                    available = false;
                    return false;
                }
            }
        }
    }
}
