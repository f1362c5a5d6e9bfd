/*
 * Sets up the per-user and shared folders the converter works in, and gives each run its own
 * randomly named workspace with project and temporary subfolders under the temporary projects
 * folder. A single instance is built on the first GetInstance call. Its constructor either creates
 * the standard folders or copies them from the static ...Init properties. It then clears earlier
 * workspaces and creates a fresh locked one, or reuses a named folder without a lock. The lock is
 * an open file handle kept in _lockedFile until DeleteWorkspace releases it. OperationResult turns
 * issue strings or ErrorEnum values into a success flag plus a list of events, which are raised
 * only on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application
{
    public class SimpleEnvironment : CommonEnvironment
    {
        #region Data Members

        /// <summary>
        /// Relative name of each workspace's temporary subfolder with the separator appended.
        /// CleanTemporaryProjects also removes a subfolder of this name first inside every
        /// workspace.
        /// </summary>
        private readonly string TEMPORARY_DIRECTORY = Constants.TEMPORARY_DIRECTORY + Constants.REGISTRY_SEPARATOR;
        private readonly string PROJECT_DIRECTORY = Constants.PROJECT_DIRECTORY;
        /// <summary>
        /// Name of the current workspace folder under TemporaryProjectsPath, not a full path. It is
        /// null until CreateNewWorkspace runs, and it also names the lock file.
        /// </summary>
        private string _temporaryDirectory;
        /// <summary>
        /// The shared instance. It is set once by GetInstance and never cleared here.
        /// </summary>
        private static SimpleEnvironment __instance = null;
        /// <summary>
        /// Open handle on the lock file while the workspace is locked, and null when unlocked.
        /// LockWorkspace checks it so that locking twice or unlocking twice does nothing.
        /// </summary>
        private FileStream _lockedFile;
        /// <summary>
        /// When false, DeleteWorkspace returns at once. Neither the session folder nor older
        /// workspaces are removed then, and this includes the cleanup the constructor runs.
        /// </summary>
        private bool _allowWorkspaceDeletion;

        #endregion

        #region Properties

        /// <summary>
        /// These are read only when the constructor runs with initEnv false. Set them before the
        /// first GetInstance call, because once the instance exists they are never read again.
        /// </summary>
        public static string InstallPathInit { get; set; }
        public static string TemporaryProjectsPathInit { get; set; }
        public static string AppDataBasePathInit { get; set; }
        public static string ResourcesPathInit { get; set; }
        public static string SavedApplicationsDirectoryPathInit { get; set; }
        #endregion

        #region Constructor 

        /// <summary>
        /// Protected, so callers go through GetInstance or a subclass. With no folder name, a
        /// random one is generated, created and locked. With a name, that folder is created if
        /// needed and used without a lock.
        /// </summary>
        protected SimpleEnvironment(string temporaryProjectFolderToUse = null, bool initEnv = true, bool allowWorkspaceDeletion = true)
        {
            _allowWorkspaceDeletion = allowWorkspaceDeletion;
            // Saved applications go under the all-users documents folder, while work files and
            // projects go under the current user's roaming application data. The path
            // CreateDirectory returns is stored for each folder it makes. ResourcesPath is only
            // combined from the install directory, not created.
            if (initEnv)
            {
                #region Program initialization

                //Program initialization
                InstallPath = AppDomain.CurrentDomain.BaseDirectory;
                //apps path in public folder
                SavedApplicationsDirectoryPath = FileUtilities.CreateDirectory(Path.Combine(
                                Environment.GetFolderPath(
                                    Environment.SpecialFolder.CommonDocuments),
                                Constants.COMPANY_NAME, Constants.PSX_BUILDER_DIRECTORY));

                // work files path
                AppDataBasePath = FileUtilities.CreateDirectory(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        Constants.COMPANY_NAME, Constants.PSX_BUILDER_DIRECTORY));

                // projets de generation
                TemporaryProjectsPath = FileUtilities.CreateDirectory(Path.Combine(
                  Environment.GetFolderPath(
                      Environment.SpecialFolder.ApplicationData),
                  Constants.COMPANY_NAME, Constants.PSX_BUILDER_DIRECTORY
                  , Constants.PROJECTS_DIRECTORY));

                // Resources Path
                ResourcesPath = Path.Combine(InstallPath, Constants.PSX_BUILDER_RESOURCE_DIRECTORY);

                #endregion
            }
            else
            {
                // No folder is created in this branch, unlike the branch above.
                InstallPath = InstallPathInit;
                SavedApplicationsDirectoryPath = SavedApplicationsDirectoryPathInit;
                AppDataBasePath = AppDataBasePathInit;
                TemporaryProjectsPath = TemporaryProjectsPathInit;
                ResourcesPath = ResourcesPathInit;
            }



            if (string.IsNullOrEmpty(temporaryProjectFolderToUse))
            {
                // _temporaryDirectory is still null here on a new instance; DeleteWorkspace
                // then skips the session folder and only cleans the older workspaces.
                DeleteWorkspace();
                // Cleaning runs before the new workspace exists, so the fresh folder is never
                // among those CleanTemporaryProjects removes.
                CreateNewWorkspace(GenerateTemporaryFolderName(TemporaryProjectsPath), false);
            }
            else
                CreateNewWorkspace(temporaryProjectFolderToUse);
        }

        /// <summary>
        /// The arguments take effect only on the first call. Later calls return the existing
        /// instance and ignore them.
        /// </summary>
        public static SimpleEnvironment GetInstance(string temporaryProjectFolderToUse = null, bool initEnv = true, bool allowWorkspaceDeletion = true)
        {
            return __instance ?? (__instance = new SimpleEnvironment(temporaryProjectFolderToUse, initEnv, allowWorkspaceDeletion));
        }

        #endregion

        #region Environement

        /// <summary>
        /// Sets the current workspace and creates its base, project and temporary folders, then
        /// returns the name it was given. projectPath is combined under TemporaryProjectsPath, so a
        /// relative name lands there, while a rooted path replaces the base, as Path.Combine does.
        /// Only reuseFolder false takes the lock.
        /// </summary>
        public string CreateNewWorkspace(string projectPath, bool reuseFolder = true)
        {
            //set a local variable
            _temporaryDirectory = projectPath;

            // Each path is stored on the base class before the next folder is built, since the two
            // subfolders are combined with ProjectBaseFolder.
            ProjectBaseFolder = FileUtilities.CreateDirectory(Path.Combine(TemporaryProjectsPath, _temporaryDirectory));

            ProjectFolder = FileUtilities.CreateDirectory(Path.Combine(ProjectBaseFolder, PROJECT_DIRECTORY));

            TmpProjectFolder = FileUtilities.CreateDirectory(Path.Combine(ProjectBaseFolder, TEMPORARY_DIRECTORY));

            if (!reuseFolder)
                LockWorkspace(true);

            return _temporaryDirectory;
        }

        /// <summary>
        /// Returns a name that exists neither as a file nor as a directory in baseDirectory. The
        /// loop body always runs at least once because projectPath starts null, and the ||
        /// short-circuit keeps that null away from Directory.Exists. Path.GetRandomFileName gives
        /// an 8.3 form such as abcdefgh.ijk, which becomes abcdefgh-ijk. On a clash the loop simply
        /// draws another name.
        /// </summary>
        protected static string GenerateTemporaryFolderName(string baseDirectory)
        {
            string projectPath = null;
            while (!(!string.IsNullOrEmpty(projectPath) && !File.Exists(Path.Combine(baseDirectory, projectPath))) ||
                  Directory.Exists(Path.Combine(baseDirectory, projectPath)))
            {
                projectPath = Path.GetRandomFileName().Replace('.', '-');
            }
            return projectPath;
        }

        /// <summary>
        /// true creates or truncates a lock file named after the workspace inside its temporary
        /// folder and keeps it open. File.Open with this overload shares nothing, so no other
        /// process can open the file while it is held. false closes it. Each direction does nothing
        /// if the lock is already in that state.
        /// </summary>
        private void LockWorkspace(bool block)
        {
            if (block && _lockedFile == null)
            {
                _lockedFile = File.Open(Path.Combine(TmpProjectFolder, _temporaryDirectory + Constants.LOCK_FILE_EXTENSION), FileMode.Create, FileAccess.ReadWrite);
            }
            else if (!block && _lockedFile != null)
            {
                _lockedFile.Close();
                _lockedFile = null;
            }
        }

        /// <summary>
        /// Removes the current session folder, then tries to remove every folder under
        /// TemporaryProjectsPath. Any exception is only logged at debug level, so callers get no
        /// failure signal, and the steps after the one that failed are skipped.
        /// </summary>
        public void DeleteWorkspace()
        {
            if (!_allowWorkspaceDeletion)
                return;
            try
            {

                // The lock file sits inside the temporary folder, so its handle has to be closed
                // before that folder can be deleted.
                LockWorkspace(false);

                var sessionDirectory = _temporaryDirectory == null ? null : Path.Combine(TemporaryProjectsPath, _temporaryDirectory);

                if (Directory.Exists(sessionDirectory))
                {
                    // The temporary and project subfolders go through FileUtilities first, then
                    // whatever remains of the session folder is deleted recursively.
                    FileUtilities.DeleteDirectory(TmpProjectFolder);
                    FileUtilities.DeleteDirectory(ProjectFolder);
                    Directory.Delete(sessionDirectory, true);
                }

                CleanTemporaryProjects();
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
            }
        }

        /// <summary>
        /// Tries to delete each directory directly under TemporaryProjectsPath, removing its
        /// temporary subfolder first. An error on one directory is swallowed so the rest are still
        /// tried, and a directory that can't be removed is left in place.
        /// </summary>
        private void CleanTemporaryProjects()
        {
            var directories = Directory.EnumerateDirectories(TemporaryProjectsPath);
            foreach (var directory in directories)
            {
                try
                {
                    FileUtilities.DeleteDirectory(Path.Combine(directory, TEMPORARY_DIRECTORY));
                    FileUtilities.DeleteDirectory(directory);
                }
                catch { }
            }
        }
        #endregion

    }

    /// <summary>
    /// PSx builder operation result
    /// </summary>
    public class OperationResult : IOperationResult
    {
        #region Constructors

        /// <summary>
        /// Starts with an empty issue list, so AddEvent and Raise work on a new instance.
        /// </summary>
        public OperationResult()
        {
            IssueList = new List<IEvent>();
        }

        #endregion

        #region Private Members

        private bool _IsOperationSuccessful = false;
        private List<IEvent> _EventList = null;
        #endregion

        #region Public Static Methodes

        public bool IsOperationSuccessful
        {
            get
            {
                return _IsOperationSuccessful;
            }
            set
            {
                _IsOperationSuccessful = value;
            }
        }

        public List<IEvent> IssueList
        {
            get
            {
                return _EventList;
            }
            set
            {
                _EventList = value;
            }
        }

        /// <summary>
        /// Every factory reads the calling assembly itself rather than inside ForgeOperationResult,
        /// where it would report this assembly. That name becomes the ModuleName of every event in
        /// the result.
        /// </summary>
        public static IOperationResult GetGoodOperationResult()
        {
            return ForgeOperationResult(true, Assembly.GetCallingAssembly().GetName().Name, null);
        }

        /// <summary>
        /// These events belong to a successful result, so Raise never raises them; they are only
        /// seen by reading IssueList.
        /// </summary>
        public static IOperationResult GetGoodOperationResultWithWarnings(IEnumerable<string> issueList)
        {
            return ForgeOperationResult(true, Assembly.GetCallingAssembly().GetName().Name, issueList);
        }

        public static IOperationResult GetBadOperationResult(IEnumerable<string> issueList)
        {
            return ForgeOperationResult(false, Assembly.GetCallingAssembly().GetName().Name, issueList);
        }

        /// <summary>
        /// Wraps the single issue in a one-item list.
        /// </summary>
        public static IOperationResult GetBadOperationResult(string issue)
        {
            return ForgeOperationResult(false, Assembly.GetCallingAssembly().GetName().Name, new List<string> { issue });
        }



        //Build operation result from ErrorEnum
        public static IOperationResult GetGoodOperationResultWithWarnings(ErrorEnum error)
        {
            // Here the event type comes from the prefix of the enum name, not from the success
            // flag.
            return ForgeOperationResult(true, error, Assembly.GetCallingAssembly().GetName().Name);
        }


        //Build operation result from ErrorEnum
        public static IOperationResult GetBadOperationResult(ErrorEnum error)
        {
            return ForgeOperationResult(false, error, Assembly.GetCallingAssembly().GetName().Name);
        }


        #endregion

        #region Public Methodes

        /// <summary>
        /// Appends one event with the direct caller's assembly as its module name; the type
        /// defaults to Error. IsOperationSuccessful is left unchanged.
        /// </summary>
        public void AddEvent(string issue, EventType eventType = EventType.Error)
        {
            IEvent ev = new Event.Event(Event.Event.OneShot)
            {
                                 Message = issue,
                                 Family = "UserLog",
                                 ModuleName = Assembly.GetCallingAssembly().GetName().Name,
                                 Type = eventType,
                                 Duration = Event.Event.InfiniteDuration
                             };
            IssueList.Add(ev);
        }

        /// <summary>
        /// Does nothing for a successful result, even one built with warnings. For a failed result,
        /// each stored event raises itself in list order.
        /// </summary>
        public void Raise()
        {
            // If the operation succeeded, we return.
            if (_IsOperationSuccessful)
                return;

            // If the operation failed, we raise an information event.
            foreach (IEvent ev in IssueList)
                ev.Raise();
        }

        #endregion

        #region Private Static Methodes

        /// <summary>
        /// Forge an operation result from an error
        /// </summary>
        /// <param name="result">the actual result of operation</param>
        /// <param name="error">the error enum</param>
        /// <param name="callingAssembly">if null, the assembly name is the one of the actual assembly</param>
        /// <returns></returns>
        private static IOperationResult ForgeOperationResult(bool result, ErrorEnum error, string callingAssembly = null)
        {


            // Error is the fallback, so a name matching none of the prefixes still yields Error,
            // while INFO and NOTIFICATION both become Information. For example, a member whose
            // name begins with WARNING yields a Warning event.
            EventType eventType = EventType.Error;
            if (error.ToString().StartsWith("ERROR"))
            {
                eventType = EventType.Error;
            }
            else if (error.ToString().StartsWith("WARNING"))
            {
                eventType = EventType.Warning;
            }
            else if (error.ToString().StartsWith("INFO"))
            {
                eventType = EventType.Information;
            }
            else if (error.ToString().StartsWith("NOTIFICATION"))
            {
                eventType = EventType.Information;
            }





            // ErrorEnum is emitted translated
            var issue = string.Empty;
            try
            {
                // GetString returns null for a missing key rather than throwing, so an
                // untranslated value gives a null message. Only an exception, such as a missing
                // resource set, falls back to the enum name.
                issue = Translations_EN.ResourceManager.GetString(error.ToString());
            }
            catch
            {
                issue = error.ToString();
            }

            var issueList = new List<string> { issue };
            return ForgeOperationResult(result, callingAssembly, issueList, eventType);
        }



        /// <summary>
        /// Builds the result with a new list. Each issue string becomes one OneShot event in family
        /// UserLog, with infinite duration and the same event type. A null or empty issueList
        /// leaves the list empty.
        /// </summary>
        private static IOperationResult ForgeOperationResult(bool result, string callingAssembly = null, IEnumerable<string> issueList = null, EventType eventType = EventType.Error)
        {
            OperationResult opResult;

            // Initialization
            opResult = new OperationResult
            {
                IsOperationSuccessful = result,
                IssueList = new List<IEvent>()
            };

            // If there's no issue, return.
            if (issueList == null)
                return opResult;

            // Forge an event for each issue.
            foreach (IEvent nonPersistedIssue in issueList.Select(issue => new Event.Event(Event.Event.OneShot)
            {
                Message = issue,
                Family = "UserLog",
                ModuleName = callingAssembly,
                Type = eventType,
                Duration = Event.Event.InfiniteDuration
            }))
            {
                opResult.IssueList.Add(nonPersistedIssue);
            }
            return opResult;
        }

        #endregion
    }
}
