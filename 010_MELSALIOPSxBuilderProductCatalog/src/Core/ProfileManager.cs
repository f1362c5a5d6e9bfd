using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;

using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using WPFCustomMessageBox;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProductCatalog.Core
{
    public class ProfileManager: IProfileManager
    {
        #region Fields (7)

        public const string NO_PROFILE_AVAILABLE = "<No profile available>";
        public const string PROFILE_FILE_EXTENSION = ".pfl";
        public const string PROFILE_FILENAME = "Profile.xml";
        private const string PROFILE_SEARCH_PATTERN = "*.pfl";
        public static readonly string PROFILE_DIRECTORY_PATH = "Profiles";
        public static readonly string DEVICE_TYPE = typeof(Device).Name;
        public static readonly string OPTION_TYPE = typeof(Product.Option.Option).Name;
        public static readonly string ACCESSORY_TYPE = typeof(Product.Accessory.Accessory).Name;
        public static readonly string DefaultProfilesDirectoryPath;
        public static readonly string UserProfilesDirectoryPath;
        private static string QUICK_PROFILE_ACCESS_KEY = "{0}/{1}";

        private object _lock = new object();
        private static ProfileManager instance;
        private static Dictionary<string, IProfile> _quickProfileAccess;
        private IProductSelectorManager _productSelector;
        private static IEnvironment _env = ApplicationContext.Environment;
        private IProfile _editedProfile;
        private bool _creatingProfile;
        private List<string> MissingProfileList = new List<string>();
        private static bool _selectorHasExited = false;

        #endregion Fields

        static ProfileManager()
        {
            // Shipped defaults live under the resources path; the user copy lives under the
            // saved-applications folder.
            DefaultProfilesDirectoryPath = Path.Combine(_env.ResourcesPath, PROFILE_DIRECTORY_PATH);
            UserProfilesDirectoryPath = Path.Combine(_env.SavedApplicationsDirectoryPath, PROFILE_DIRECTORY_PATH);
        }

        /// <summary>
        /// return True or False depending on wether the given directoryName is to be considered.
        /// This is useful if we don't want to consider some directories that are not profiles.
        /// </summary>
        /// <param name="directoryName"></param>
        /// <returns></returns>
        public static bool IsValidProfileDirectoryName(string directoryName)
        {
            // Only these folder names count as profile families; every other folder is skipped
            // with a warning.
            switch (directoryName)
            {
                case "Device":
                case "PACCatalog":
                case "Network":
                case "Software":
                case "PACAccessories":
                    return true;
                default:
                    return false;
            }
        }

        #region Constructors (1)

        private ProfileManager()
        {
            // The cache is static but is recreated here, so it is only valid through the single
            // instance.
            _quickProfileAccess = new Dictionary<string, IProfile>();
            // if the directory doesn't exist yet, it is copied from the resource directory'
            FileTools.Copy(DefaultProfilesDirectoryPath, UserProfilesDirectoryPath, false);

            // The subscription makes this manager react to the selector's screen changes; without
            // it, exit confirmation and IsSelectorClosed never fire.
            IEventPattern[] eventPatterns =
			{
                new EventPattern()
                {
                    Type = EventType.Notification.ToString(),
                    Family = "Navigation",
                    ModuleName = Constants.ProductSelector_MODULE_NAME,
                    OnEventRaised = OnSelectorExitEventReceived
                }
			};
            IEventEnabler eventEnabler = new EventEnabler(eventPatterns);
            ApplicationContext.EventManager.Subscribe(eventEnabler);
        }

        #endregion Constructors

        #region Properties (4)

        #region Singleton identifier

        /// <summary>
        /// Creation is not locked; the first access builds the instance, copies default profiles
        /// and subscribes to the selector's navigation events.
        /// </summary>
        public static ProfileManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProfileManager();
                }
                return instance;
            }
        }

        #endregion

        public bool IsSelectorClosed
        {
            get
            {
                lock (_lock)
                {
                    // The lock guards a static flag with an instance lock object, which is
                    // consistent only while a single instance exists.
                    return _selectorHasExited;
                }
            }
            set
            {
                lock (_lock)
                {
                    // Any assignment, whatever its value, sets the flag to true; only Create, Edit
                    // and the exit handler reset or set it directly.
                    _selectorHasExited = true;
                }
            }
        }

        public IProductSelectorManager ProductSelector
        {
            get { return _productSelector; }
        }

        public static string ProjectProfilesDirectoryPath
        {
            get { return Path.Combine(_env.ProjectFolder, ProfileManager.PROFILE_DIRECTORY_PATH); }
        }

        #endregion Properties

        #region Events (2)

        public event EventHandler<RenameProfileEventArgs> RenameEvent;
        public event EventHandler<DeleteProfileEventArgs> DeleteEvent;

        #endregion Events

        #region Methodes (16)

        #region methodes for profiles



        public IEnumerable<string> GetValidProfileFiles(string path)
        {
            List<string> profiles = new List<string>();
            DirectoryInfo di = new DirectoryInfo(path);
            // A path whose own folder name is a family is searched recursively; otherwise only its
            // direct child folders that are families are searched, and .pfl files lying directly
            // in the root are not listed.
            if (ProfileManager.IsValidProfileDirectoryName(di.Name))
            {
                profiles.AddRange(Directory.EnumerateFiles(path, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories));
            }
            else
            {
                foreach (string childPath in Directory.GetDirectories(path))
                {
                    di = new DirectoryInfo(childPath);
                    if (ProfileManager.IsValidProfileDirectoryName(di.Name))
                    {
                        profiles.AddRange(Directory.EnumerateFiles(childPath, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories));
                    }
                    else
                    {
                        ApplicationContext.Logger.Warning("The directory '{0}' is not a valid profile directory and will be ignored", childPath);
                    }
                }
            }

            return profiles;
        }
        /// <summary>
        /// Return all saved profiles in a List for a given family. When no family is specified, all profiles are returned
        /// </summary>
        /// <param name="type">Profiles family</param>
        /// <returns>List of saved profiles for the given family (or all profiles if family is not specified)</returns>
        public List<IProfile> GetProfileList(string type = "", bool forceReload = false, ProfileLocationEnum profileLocation = ProfileLocationEnum.Any)
        {
            List<IProfile> profileList = new List<IProfile>();
            try
            {
                string path = ProfileManager.ProjectProfilesDirectoryPath;

                if (type != "")
                {
                    path = Path.Combine(path, type);
                }

                List<string> profilePathList = new List<string>();
                if (Directory.Exists(path))
                {
                    profilePathList.AddRange(GetValidProfileFiles(path));
                }
                if (profileLocation == ProfileLocationEnum.Any)
                {
                    // Path.Combine with an empty type returns the user profiles root, so all
                    // families there are scanned.
                    path = Path.Combine(ProfileManager.UserProfilesDirectoryPath, type);
                    if (Directory.Exists(path))
                    {
                        profilePathList.AddRange(GetValidProfileFiles(path));
                    }
                }

                foreach (string filepath in profilePathList)
                {
                    // A project file is looked up as LocalSelection; other files keep the
                    // requested location.
                    ProfileLocationEnum fileLocation = profileLocation;
                    if (filepath.StartsWith(ProfileManager.ProjectProfilesDirectoryPath))
                    {
                        fileLocation = ProfileLocationEnum.LocalSelection;
                    }

                    IProfile profile = GetProfile(Path.GetFileNameWithoutExtension(filepath), type, forceReload, fileLocation);
                    // Project files are listed before user files, so when both folders hold a
                    // profile with the same name the project one is kept.
                    if (profile != null && profileList.All(p => p.Name != profile.Name)) //prevent duplicate profiles
                    {
                        profileList.Add(profile);
                    }
                }
            }
            catch
            {
                ApplicationContext.Logger.Debug(string.Format("Error while retrieving profiles for {0} in location {1}",
                                                                type.ToString(), profileLocation.ToString()));
            }
            return profileList;
        }


        /// <summary>
        /// Return the list of names of profile for a given catalog type from profile list
        /// </summary>
        /// <param name="type">Profile family</param>
        /// <returns>the list of profile names for the given family.</returns>
        public List<string> GetProfileNameListFromCatalogType(string type = "", ProfileLocationEnum profileLocation = ProfileLocationEnum.Any)
        {
            try
            {
                return GetProfileList(type, false, profileLocation).Select(prof => prof.Name).ToList();
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Return the profile of a given family and with he given name from profile list.
        /// </summary>
        /// <param name="name">Profile's name</param>
        /// <param name="type">Profile's family</param>
        /// <param name="forceLoad"></param>
        /// <returns>the profile for the given family.</returns>
        public IProfile GetProfile(string name, string type = "", bool forceLoad = false,
                                        ProfileLocationEnum profileLocation = ProfileLocationEnum.Any)
        {
            IProfile profile = null;
            // Cache keys have the form "name/family", e.g. "Main/Device".
            string profileKey = string.Format(QUICK_PROFILE_ACCESS_KEY, name, type);
            IProfile cachedProfile = null;

            // With no family the cache is searched by name prefix, because the full key cannot be
            // built.
            if (type == "") // must be isolate profile
            {
                lock (_quickProfileAccess)
                {
                    // The first cached entry whose "name/family" key starts with this name
                    // followed by the separator wins.
                    string namePrefix = string.Format(QUICK_PROFILE_ACCESS_KEY, name, "");
                    KeyValuePair<string, IProfile> profKeyValue = _quickProfileAccess.FirstOrDefault(el => el.Key.StartsWith(namePrefix));
                    if (!string.IsNullOrEmpty(profKeyValue.Key))
                    {
                        cachedProfile = profKeyValue.Value;
                    }
                }
            }
            else if (_quickProfileAccess.ContainsKey(profileKey))
            {
                cachedProfile = _quickProfileAccess[profileKey];
            }

            profile = cachedProfile;

            if ((cachedProfile == null) || forceLoad)
            {
                if (profileLocation == ProfileLocationEnum.Any || profileLocation == ProfileLocationEnum.ToolDefault)
                {
                    // try to retrieve the profile from the default profiles
                    profile = Load(GetProfilePathFromNameAndCatalogType(cachedProfile == null ? name : cachedProfile.Name, cachedProfile == null ? type : cachedProfile.CatalogFamily, profileLocation));
                    if (profile != null)
                        AddProfileToQuickAccessDictionary(profile);
                }

                if (profileLocation == ProfileLocationEnum.Any || profileLocation == ProfileLocationEnum.LocalSelection)
                {
                    // try to retrieve the profile from local selection in the project folder. The location has the priority over the others
                    profile = Load(GetProfilePathFromNameAndCatalogType(cachedProfile == null ? name : cachedProfile.Name, cachedProfile == null ? type : cachedProfile.CatalogFamily, profileLocation));
                    if (profile != null)
                        AddProfileToQuickAccessDictionary(profile);
                }

                if (profile == null)
                    return null;
            } // end of of forceLoad    

            // The returned object always comes from the cache under the profile's own name and
            // family, not the freshly loaded instance directly; a profile skipped by
            // AddProfileToQuickAccessDictionary (empty family) therefore yields null.
            profileKey = string.Format(QUICK_PROFILE_ACCESS_KEY, profile.Name, profile.CatalogFamily);
            IProfile result;
            try
            {
                result = _quickProfileAccess[profileKey];
            }
            catch // key not exist yet in dictionary
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Merge the given profiles, if the given profile contains new items in comparison to others profiles, the new item is added.
        /// At the moment the changes of quantities are not concidered.
        /// </summary>
        /// <param name="NewProfile">The profile to merge in the other ones.</param>
        public IProfile MergeProfiles(IProfile NewProfile, IProfile OldProfile)
        {
            // check the Items list for the itempackages contained in the profiles
            if (NewProfile == null || NewProfile.Items == null || NewProfile.Items.Count() == 0)
                return OldProfile;
            // Either side being empty makes the other the result unchanged; otherwise NewProfile
            // is modified in place and returned.
            if (OldProfile == null || OldProfile.Items == null || OldProfile.Items.Count() == 0)
                return NewProfile;
            
            List<IItemPackage> devicesOfNewProfile = new List<IItemPackage>();
            // case where there are already some devices in the profile
            foreach (IItemPackage package in OldProfile.Items)
            {
                if( package.Items != null )
                {
                    // A package is identified by its first device item; packages without a device
                    // are never merged.
                    var device = package.Items.FirstOrDefault(p => p.Item != null && p.CatalogFamily == DEVICE_TYPE); 
                    if (device != null)
                    {
                        // search the device in the NewProfile for device with the same reference
                        IItemPackage deviceInNewProfile = FindSubProfileFromDeviceReference(device.Reference, NewProfile);
                        if (deviceInNewProfile == null)
                        {
                            // Only packages whose device reference is absent from the new profile
                            // are added; quantity differences in matching packages are ignored.
                            NewProfile.AddPackage(package);
                        }
                        
                    } // ENDIF device contents item
                }
            } // END for each Item in oldProfile
            return NewProfile;
        }

        public bool ProfileExists(string name, string type = "", ProfileLocationEnum profileLocation = ProfileLocationEnum.Any)
        {
            return GetProfileNameListFromCatalogType(type, profileLocation).Any(profileName => profileName == name);
        }

        /// <summary>
        /// Load the profile from the file
        /// </summary>
        /// <param name="filePath">absolute path of the profile file</param>
        /// <returns></returns>
        public IProfile Load(string filePath)
        {
            // preliminary check of the input
            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            // there is no overload in profileModel so serializehelper can't apply
            ProfileModel profileModel = new ProfileModel();
            if (!profileModel.Load(new FileEventArgs(filePath)).IsOperationSuccessful)
            {
                ApplicationContext.Logger.Error(string.Format("Could not load profile {0}", filePath));
                // Every failed path is recorded, so the same path can appear more than once.
                MissingProfileList.Add(filePath);
                return null;
            }
            // Load returns a fresh object and does not touch the cache; callers add it themselves.
            return profileModel.Data;
        }


        /// <summary>
        /// Save the profile in the Project profile directory
        /// </summary>
        /// <param name="profile">The profile to save.</param>
        /// <param name="filePath">The file to which the profile should be saved.</param>
        /// <returns></returns>
        public bool Save(IProfile profile = null, string filePath = null)
        {
            if (profile == null)
            {
                if (_productSelector == null)
                    return false;
                profile = _productSelector.Profile;
            }

            // preliminary check the profile to save
            if (string.IsNullOrEmpty(profile.Name))
                return false;

            // Store always in project folder
            string filePathUserFolder = Path.Combine(UserProfilesDirectoryPath, profile.CatalogFamily, profile.Name + PROFILE_FILE_EXTENSION);
            // Without an explicit path the file goes to
            // ProjectFolder/Profiles/<family>/<name>.pfl, e.g. ".../Profiles/Device/Main.pfl" for
            // name "Main" and family "Device".
            if (filePath == null)
            {
                filePath = Path.Combine(ProjectProfilesDirectoryPath, profile.CatalogFamily, profile.Name + PROFILE_FILE_EXTENSION);
            }


            Profile p = profile as Profile;
            if (p == null)
                return false;

            p.SortReferences();

            bool res = SerializeHelper<Profile>.Save(p, filePath);

            // A save to any path other than the user folder also writes a copy to the user folder;
            // with |=, success of either write counts as success.
            if (filePath != filePathUserFolder)
                res |= SerializeHelper<Profile>.Save(p, filePathUserFolder);

            // The cache is updated only if at least one file write succeeded.
            if (res)
                res |= AddProfileToQuickAccessDictionary(profile);

            return res;
        }

        public bool SaveToProjectFolder(IProfile profile)
        {
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;
            if (string.IsNullOrWhiteSpace(profile.CatalogFamily))
                return false;

            string filePath = Path.Combine(ProjectProfilesDirectoryPath, profile.CatalogFamily, profile.Name + PROFILE_FILE_EXTENSION);

            // An existing project file is left untouched and reported as success, so this never
            // overwrites.
            if (File.Exists(filePath))
                return true;

            return Save(profile, filePath);
        }

        public bool Rename(string oldName, IProfile profile)
        {
            if (string.IsNullOrEmpty(oldName))
                return false;

            // preliminary check the profile to rename
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;

            // first remove the profile in the ProfileList
            bool res = Delete(profile, oldName);

            // Save will replace the profile with new name in the ProfileList
            res = Save(profile);

            if (!res)
                return res;

            // Listeners are told of the rename only after the new file and cache entry exist.
            RaiseRenameEvent(oldName, profile);

            return res;
        }

        public bool Delete(IProfile profile, string oldName = null)
        {
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;

            bool res = false;
            try
            {
                // oldName lets Rename remove the files and cache entry stored under the previous
                // name while profile already carries the new one.
                string name = (oldName != null) ? oldName : profile.Name;
                string filepath = GetProfilePathFromNameAndCatalogType(name, profile.CatalogFamily, ProfileLocationEnum.LocalSelection);
                if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath) )
                {
                    // first remove the Profile from file
                    File.Delete(filepath);
                    res = true;
                }
              
                // ToolDefault resolves to the user folder of this family; when the family is empty
                // it falls back to the project folder, which was already handled above.
                filepath = GetProfilePathFromNameAndCatalogType(name, profile.CatalogFamily, ProfileLocationEnum.ToolDefault);
                if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    // first remove the Profile from file
                    File.Delete(filepath);
                    // Raise Delete Event
                    RaiseDeleteEvent(profile);
                    res = true;
                }
                // now we can remove from dictionary
                res &= RemoveProfileFromQuickAccessDictionary(profile, name);

                return res;
            }
            catch
            {
                return res;
            }

        }

        public bool DeleteFromProject(IProfile profile)
        {
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;

            try
            {
                string filepath = GetProfilePathFromNameAndCatalogType(profile.Name, profile.CatalogFamily, ProfileLocationEnum.LocalSelection);
                if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    // Raise Delete Event
                    RaiseDeleteEvent(profile);
                    // remove the Profile from file
                    File.Delete(filepath);
                    return true;
                }
            }
            catch { };

            return false;
        }

        public IProfile CreateEmptyProfile(string profileName = null)
        {
            // Requires SetProductSelectorManager to have been called; _productSelector is
            // dereferenced without a check.
            Profile profile = new Profile { CatalogFamily = _productSelector.CurrentCatalogFamily, CatalogName = _productSelector.CurrentCatalogName };
            // set profile name to default before passing it to the SelectorManager (because otherwise it is saved under the name of an existing profile)
            if (profileName != null)
            {
                profile.Name = profileName;
            }
            _productSelector.Profile = profile;
            // A clone is kept as the pre-edit snapshot so the name chosen in the selector can be
            // compared with it on exit.
            _editedProfile = (IProfile)profile.Clone();
            return profile;
        }

        public IProfile CreateFrom(IProfile templateProfile, ISelectorSettings settings = null)
        {
            string profileName = "New Profile";
            // The template is cloned so edits in the selector never touch it.
            IProfile newProfile = (IProfile)templateProfile.Clone();
            newProfile.Name = profileName;
            // The clone is set before Create so Create, called with createNewProfile false, edits
            // it instead of a fresh empty profile.
            _productSelector.Profile = newProfile; // needed for successful creation with templated profile
            return Create(newProfile.CatalogFamily, newProfile.CatalogName, profileName, settings, createNewProfile: false);
        }

        /// <summary>
        /// Start a new profile creation with specified catalog family and name
        /// </summary>
        /// <param name="catalogFamily">e.g: DEVICE</param>
        /// <param name="catalogName">e.g: NX8800-RPS</param>
        /// <returns>null or the profile created.</returns>
        public IProfile Create(string catalogFamily, string catalogName = null, string profileName = null, ISelectorSettings settings = null, bool createNewProfile = true)
        {
            // Reset before the selector opens so IsSelectorClosed reports false until the exit
            // event arrives.
            _selectorHasExited = false;
            _productSelector.Settings = settings;
            _productSelector.CurrentCatalogFamily = catalogFamily;

            if (catalogName != null)
            {
                _productSelector.CurrentCatalogName = catalogName;
            }

            // An empty profile is made only when a catalog name is known, either passed in or kept
            // from an earlier run.
            if (_productSelector.CurrentCatalogName != null)
            {
                // ProfileType set by BuildingBlockPanel or CreateFrom method (if not null), creating new profile
                if (createNewProfile)
                { CreateEmptyProfile(profileName); }
            }

            if (_productSelector.Profile != null)
            {
                _editedProfile = (IProfile)_productSelector.Profile.Clone();
            }

            _creatingProfile = true;
            return ShowSelector();
        }

        /// <summary>
        /// Edit the selected profile
        /// </summary>
        /// <param name="profile">The profile to edit</param>
        /// <returns>null or the Profile edited.</returns>
        public IProfile Edit(IProfile profile, ISelectorSettings settings = null)
        {
            _selectorHasExited = false;
            _productSelector.Settings = settings;
            // The selector works on a clone while _editedProfile keeps the original, so a
            // cancelled edit leaves the caller's profile unchanged.
            _productSelector.Profile = (IProfile)profile.Clone();
            _productSelector.CurrentCatalogName = profile.CatalogName;
            _editedProfile = profile;
            _creatingProfile = false;
            return ShowSelector();
        }


        public void SetProductSelectorManager(IProductSelectorManager productSelectorManager)
        {
            _productSelector = productSelectorManager;
        }

        public string GetProfilePathFromNameAndCatalogType(string name, string family = "", ProfileLocationEnum profileLocation = ProfileLocationEnum.LocalSelection)
        {

            string currentFolderPath = ProjectProfilesDirectoryPath;
            // ToolDefault with a family searches that user family folder; other cases with a
            // family search that project family folder, and without a family the project folder
            // is searched recursively across all families.
            if (profileLocation == ProfileLocationEnum.ToolDefault && family != "")
                currentFolderPath = Path.Combine(UserProfilesDirectoryPath, family);
            else if (!string.IsNullOrEmpty(family))
                currentFolderPath = Path.Combine(ProjectProfilesDirectoryPath, family);

            if (Directory.Exists(currentFolderPath))
            {
                IEnumerable<string> files = Directory.EnumerateFiles(currentFolderPath, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories);
                foreach (string path in files)
                {
                    if (Path.GetFileNameWithoutExtension(path) == name)
                    {
                        return path;
                    }
                }
            }

            // Only Any falls through to the user folder after a miss in the project folder.
            if (profileLocation == ProfileLocationEnum.Any)
            {
                currentFolderPath = family == "" ? UserProfilesDirectoryPath : Path.Combine(UserProfilesDirectoryPath, family);

                if (!Directory.Exists(currentFolderPath))
                    return string.Empty;

                IEnumerable<string> files = Directory.EnumerateFiles(currentFolderPath, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories);
                foreach (string path in files)
                {
                    if (Path.GetFileNameWithoutExtension(path) == name)
                    {
                        return path;
                    }
                }

            }

            // An empty string, not null, signals that no file was found; Load treats it as nothing
            // to load.
            return string.Empty;
        }
        #endregion methodes for profiles

        #region methods for events
        private void OnSelectorExitEventReceived(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            IScreenChangedEventArgs eventArgs = (IScreenChangedEventArgs)theEvent.EventArgs;

            // Only the "Exit" screen of the product selector ends a session; other screen changes
            // are ignored.
            if (eventArgs.ScreenName == "Exit")
            {
                // Confirmation runs before the exit flag is set, so anyone waiting on
                // IsSelectorClosed sees the dialog's saves or renames already done.
                if( _productSelector.Profile != null )
                    ConfirmRenamingOnExit();

                lock (_lock)
                {
                    _selectorHasExited = true;
                }
            }
        }

        /// <summary>
        /// Opens graphical dialog asking the user whether the profile is to be saved or renamed.
        /// </summary>
        /// <returns>The profile that was closed in ProductSelectorControl</returns>
        private IProfile ConfirmRenamingOnExit()
        {
            // if no renaming was done, the profile saved is with the new name (normally done within Selector) and need to pickup from old profile the originCatalog
            if (_editedProfile != null && !_productSelector.Settings.DoNotSaveProfile && _productSelector.Profile != null )
            {
                // ProfileExists searches both project and user folders across all families for
                // this name.
                if (!_productSelector.Settings.SilentOverwrite && ProfileExists(_productSelector.Profile.Name))
                {
                    MessageBoxResult boxResult = CustomMessageBox.ShowYesNo(
                        string.Format(Translations_EN.ProductSelector_SAVE_EXIST_QUESTION,
                                        _productSelector.Profile.Name),
                        Translations_EN.ProductSelector_SAVE,
                        Translations_EN.ProductSelector_YES,
                        Translations_EN.ProductSelector_NO,
                        MessageBoxImage.Question);
                    // Answering No leaves the files untouched and the earlier profile is returned.
                    if (boxResult == MessageBoxResult.Yes)
                        Save();
                    return _editedProfile;
                }
                // A newly created profile is saved directly under whatever name the selector set.
                if (_creatingProfile)
                {
                    Save();
                }
                else
                {
                    MessageBoxResult boxResult = MessageBoxResult.No;
                    // The rename prompt appears only when the name changed, both names are
                    // non-empty and the settings allow renaming; otherwise boxResult stays No and
                    // the profile is saved as new.
                    if ((_editedProfile.Name != _productSelector.Profile.Name) && _productSelector.Settings.AllowRenameEvent && !string.IsNullOrEmpty(_productSelector.Profile.Name) &&
                            !string.IsNullOrEmpty(_editedProfile.Name) && _editedProfile.Name != _productSelector.Profile.Name)
                    {
                        boxResult = CustomMessageBox.ShowYesNoCancel(
                            Translations_EN.ProductSelector_PROFILE_RENAMING_PROMPT,
                                Translations_EN.ProductSelector_PROFILE_RENAMING_DIALOG_CAPTION,
                                Translations_EN.ProductSelector_RENAME,
                                Translations_EN.ProductSelector_CREATE,
                                Translations_EN.ProductSelector_CANCEL,
                                MessageBoxImage.Question);
                    }
                    if (boxResult == MessageBoxResult.Yes) // Rename
                    {
                        Rename(_editedProfile.Name, _productSelector.Profile);
                    }
                    else if (boxResult == MessageBoxResult.No) //Save as a new Profile
                    {
                        Save();
                    }
                    else
                    {
                        // Cancel clears the selector's profile, so ShowSelector returns null to
                        // the caller.
                        _productSelector.Profile = null;
                    }
                }
            }
            else if (_editedProfile == null)
            {
                // With no snapshot, the selector's current profile is adopted as the result.
                _editedProfile = _productSelector.Profile;
            }

            return _editedProfile;
        }
        #endregion methods for events

        #region Miscellaneous methodes (4)

        private IProfile ShowSelector()
        {
            // The result is read after ShowSelector returns, so it reflects whatever the exit
            // handling left in the selector's profile, including null after cancel.
            _productSelector.ShowSelector();

            // Profile name MUST be set by Product Selector Manager. No return anymore.
            return _productSelector.Profile;
        }

        private IItemPackage FindSubProfileFromDeviceReference(string reference, IProfile profile)
        {
            if (profile == null)
                return null;
            foreach (IItemPackage package in profile.Items)
            {
                // package.Items is used without a null check here, unlike in MergeProfiles.
                var devices = package.Items.Where(p => p.Item != null && p.CatalogFamily == DEVICE_TYPE && p.Reference == reference);
                var device = devices.FirstOrDefault();
                if (device != null)
                {
                    return package;
                }
            }
            return null;
        }

        /// <summary>
        /// If the profile is new, will add a new profile to the list or if exist will replace the existing 
        /// one with the same name and catalog type by the new profile.
        /// </summary>
        /// <param name="profile">Profile to add / replace</param>
        ///  <returns>False if problem occurs.</returns>
        private bool AddProfileToQuickAccessDictionary(IProfile profile)
        {
            // A null name or an empty family is rejected so no "name/" key is stored; a null
            // family is not rejected and yields a key ending in "/".
            if( profile == null || profile.Name == null || profile.CatalogFamily == "" )             
            {
                if( profile == null )
                    ApplicationContext.Logger.Debug(string.Format("profile is null"));
                else
                    ApplicationContext.Logger.Debug(string.Format("profile {0}, catalog {1}", profile.Name, profile.CatalogFamily));

                return false;
            }

            string profileKey = string.Format(QUICK_PROFILE_ACCESS_KEY, profile.Name, profile.CatalogFamily);

            lock (_quickProfileAccess)
            {
                // add if not exist , replace if exist
                _quickProfileAccess[profileKey] = profile;
            }
            return true;
        }

        private bool RemoveProfileFromQuickAccessDictionary(IProfile profile, string oldName = null)
        {
            if (profile == null || profile.Name == null || profile.CatalogFamily == "")
            {
                if (profile == null)
                    ApplicationContext.Logger.Debug(string.Format("profile is null"), new object[0]);
                else
                    ApplicationContext.Logger.Debug(string.Format("profile {0}, catalog {1}", profile.Name, profile.CatalogFamily));

                return false;
            }

            // remove from dictionary
            try
            {
                string name = profile.Name;
                if (oldName != null)
                    name = oldName;
                string profileKey = string.Format(QUICK_PROFILE_ACCESS_KEY, name, profile.CatalogFamily);
                // Remove returns false when the key is absent, which makes Delete report failure
                // even if files were deleted.
                return _quickProfileAccess.Remove(profileKey);
            }
            catch
            {
                return false;
            };
        }

        private void RaiseRenameEvent(string oldName, IProfile newProfile)
        {
            if (RenameEvent != null && newProfile != null)
                RenameEvent(this, new RenameProfileEventArgs(oldName, newProfile));
        }

        private void RaiseDeleteEvent(IProfile profile)
        {
            if (DeleteEvent != null && profile != null)
                DeleteEvent(this, new DeleteProfileEventArgs(profile));
        }

        #endregion Miscellaneous methodes

        #endregion Methodes
    }


}
