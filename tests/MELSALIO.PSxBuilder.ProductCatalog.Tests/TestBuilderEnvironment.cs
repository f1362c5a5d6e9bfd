using System;
using System.IO;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Tests
{
    /// <summary>
    /// The program's own environment (BuilderEnvironment, resources beside the program, where the PAC catalog ships),
    /// made the application's environment before any catalog or profile class reads it, with its saved-applications
    /// folder (user profiles) in a temporary folder. The default profiles folder the program ships (Resources\Profiles)
    /// is made when missing: no default profile ships.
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
                            Path.Combine(Path.GetTempPath(), "psxcatalog-tests-" + Guid.NewGuid().ToString("N"))).FullName;
                        Directory.CreateDirectory(Path.Combine(__instance.ResourcesPath, "Profiles"));
                        ApplicationContext.ForceEnvironment(__instance);
                    }

                    return __instance;
                }
            }
        }
    }
}
