using System;
using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Utilities;

// Lets TypeHelper search this assembly (the catalog manager and catalog below).
[assembly: TypeLookup]

namespace MELSALIO.Common.Tests
{
    /// <summary>
    /// The program's environment over temporary folders: resources (with the workbooks that ship with the
    /// program), saved applications, project and temporary project folders. Set once for all tests, as
    /// PriceManager reads it when first used.
    /// </summary>
    internal sealed class TestEnvironment : CommonEnvironment
    {
        private static readonly object Lock = new object();
        private static TestEnvironment __instance;

        private TestEnvironment()
        {
            string root = Path.Combine(Path.GetTempPath(), "melsalio-common-tests-" + Guid.NewGuid().ToString("N"));
            this.ResourcesPath = Path.Combine(root, "Resources");
            this.SavedApplications = Path.Combine(root, "Saved");
            this.Project = Path.Combine(root, "Project");
            this.Tmp = Path.Combine(root, "Tmp");
            foreach (string folder in new[] { this.ResourcesPath, this.SavedApplications, this.Project, this.Tmp })
            {
                Directory.CreateDirectory(folder);
            }

            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
            foreach (string workbook in Directory.GetFiles(shipped, "*.xlsx"))
            {
                File.Copy(workbook, Path.Combine(this.ResourcesPath, Path.GetFileName(workbook)));
            }
        }

        public static TestEnvironment Instance
        {
            get
            {
                lock (Lock)
                {
                    if (__instance == null)
                    {
                        __instance = new TestEnvironment();
                        ApplicationContext.ForceEnvironment(__instance);
                    }

                    return __instance;
                }
            }
        }

        private string SavedApplications { get; set; }

        private string Project { get; set; }

        private string Tmp { get; set; }

        public override string SavedApplicationsDirectoryPath { get { return this.SavedApplications; } set { } }

        public override string ProjectFolder { get { return this.Project; } set { } }

        public override string TmpProjectFolder { get { return this.Tmp; } set { } }

        /// <summary>
        /// A new file name in the temporary project folder.
        /// </summary>
        public string NewFile(string extension)
        {
            return Path.Combine(this.Tmp, Guid.NewGuid().ToString("N") + extension);
        }
    }
}
