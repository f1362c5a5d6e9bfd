using System;
using System.Collections.Generic;
using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// The PSx Builder's environment, picked by ApplicationContext through [ApplicationEnvironment]:
    /// the shared folders (resources, saved applications, temporary projects), the current workspace
    /// (ProjectBaseFolder, with its project folder and temporary folder), the file names each module
    /// registers per category, and the tool settings (ZIP_EXE, ...) of this assembly's resources.
    /// </summary>
    [ApplicationEnvironment]
    public class BuilderEnvironment : CommonEnvironment, IEnvironment
    {
        /// <summary>
        /// The kinds of file a module registers under its name with Store and reads back with Retrieve.
        /// </summary>
        public enum LegacyFileCategory
        {
            INPUT,
            EXE_XSD,
            RESSOURCE,
            RESOURCES,
            RESULTS,
            ACCESSORIES_DATABASE,
            SCHEMA,
            AutoconfigurationFile,
            AutoconfigurationModifiedFile
        }

        private const string DEFAULT_NAME_SUFFIX = "_DEFAULT";

        private readonly Dictionary<string, string> _files = new Dictionary<string, string>();

        /// <summary>
        /// The workspace this environment created, the only one CreateNewWorkspace deletes.
        /// </summary>
        private string _workspace;

        protected BuilderEnvironment()
        {
            // Saved applications (options, profiles, prices) in the public documents, working
            // projects in the user's application data.
            SavedApplicationsDirectoryPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments),
                                                          Constants.COMPANY_NAME, Constants.PSX_BUILDER_DIRECTORY);
            TemporaryProjectsPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                                                 Constants.COMPANY_NAME, Constants.PSX_BUILDER_DIRECTORY, Constants.PROJECTS_DIRECTORY);
            Directory.CreateDirectory(SavedApplicationsDirectoryPath);
            Directory.CreateDirectory(TemporaryProjectsPath);

            CreateNewWorkspace();
        }

        public override string ProjectBaseFolder { get; set; }

        public override string ProjectFolder { get; set; }

        public override string SavedApplicationsDirectoryPath { get; set; }

        public override string TmpProjectFolder { get; set; }

        public override string TemporaryProjectsPath { get; set; }

        /// <summary>
        /// Replaces the current workspace by a new empty one under TemporaryProjectsPath: the
        /// workspace folder (ProjectBaseFolder), its project folder (ProjectFolder) and its
        /// temporary folder (TmpProjectFolder).
        /// </summary>
        public new void CreateNewWorkspace()
        {
            DeleteWorkspace();

            string name;
            do
            {
                name = Path.GetRandomFileName().Replace('.', '-');
            }
            while (Directory.Exists(Path.Combine(TemporaryProjectsPath, name)));

            _workspace = Path.Combine(TemporaryProjectsPath, name);
            ProjectBaseFolder = Directory.CreateDirectory(_workspace).FullName;
            ProjectFolder = Directory.CreateDirectory(Path.Combine(ProjectBaseFolder, Properties.Resources.PROJECT_FOLDER)).FullName;
            TmpProjectFolder = Directory.CreateDirectory(Path.Combine(ProjectBaseFolder, Properties.Resources.TMP_FOLDER)).FullName
                               + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Registers the file name a module uses for one kind of file.
        /// </summary>
        public void Store(string name, LegacyFileCategory category, string fileName)
        {
            _files[Key(name, category)] = fileName;
        }

        /// <summary>
        /// The file name the module registered for this kind of file, or null.
        /// </summary>
        public string Retrieve(string name, LegacyFileCategory category)
        {
            string fileName;
            return _files.TryGetValue(Key(name, category), out fileName) ? fileName : null;
        }

        /// <summary>
        /// A tool setting of this assembly's resources (ZIP_EXE, XSLT_FILE, ...), or null.
        /// </summary>
        public string Retrieve(string name)
        {
            return Properties.Resources.ResourceManager.GetString(name, Properties.Resources.Culture);
        }

        /// <summary>
        /// The name under which a module registers its default files (those shipped in ResourcesPath).
        /// </summary>
        public string DefaultName(string name)
        {
            return name + DEFAULT_NAME_SUFFIX;
        }

        public override void Dispose()
        {
            DeleteWorkspace();
            base.Dispose();
        }

        private static string Key(string name, LegacyFileCategory category)
        {
            return name + "|" + category;
        }

        private void DeleteWorkspace()
        {
            if (_workspace == null || !Directory.Exists(_workspace))
            {
                return;
            }

            try
            {
                Directory.Delete(_workspace, true);
            }
            catch (Exception e)
            {
                // A file still open in the old workspace leaves it behind; the new one is made anyway.
                Logger.Debug(e.Message);
            }
        }
    }
}
