using System;
using System.IO;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.Tests
{
    /// <summary>
    /// The program's own environment (BuilderEnvironment), made the application's environment once for all
    /// tests, with its saved-applications folder moved to a temporary folder and an (empty) profiles folder.
    /// </summary>
    internal static class TestBuilderEnvironment
    {
        private static readonly object Lock = new object();
        private static BuilderEnvironment __instance;

        public static BuilderEnvironment Instance
        {
            get
            {
                lock (Lock)
                {
                    if (__instance == null)
                    {
                        __instance = (BuilderEnvironment)Activator.CreateInstance(typeof(BuilderEnvironment), true);
                        __instance.SavedApplicationsDirectoryPath = Directory.CreateDirectory(
                            Path.Combine(Path.GetTempPath(), "psxbuilder-tests-" + Guid.NewGuid().ToString("N"))).FullName;
                        // The program's folder of default product profiles (none ship with this build).
                        Directory.CreateDirectory(Path.Combine(__instance.ResourcesPath, "Profiles"));
                        ApplicationContext.ForceEnvironment(__instance);
                    }

                    return __instance;
                }
            }
        }
    }
}
