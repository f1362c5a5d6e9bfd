/*
 * Manages saved product-selector profiles stored as ".pfl" files in three folders: defaults under
 * the resources path, which are copied into the user's saved-applications folder when the instance
 * is built, that user folder itself, and the current project folder. One shared instance keeps an
 * in-memory cache keyed by name and catalog family. GetProfile reads that cache first and falls
 * back to Load, which reads a file through ProfileModel. Save, Delete and Rename write or remove
 * files and keep the cache in step. Create and Edit pass a profile to the product selector given
 * through SetProductSelectorManager and keep a reference copy in _editedProfile. When the selector
 * reports its Exit screen, ConfirmRenamingOnExit saves the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager;
using MELSALIO.PSxBuilder.AppConverter.V2.Profile;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

using IProfile = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.IProfile;
using IItemPackage = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.IItemPackage;
using System.Threading;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V2.Product.Option;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
    public class ProfileManager : IProfileManager
    {
        public const string PROFILE_FILE_EXTENSION = ".pfl";
        public const string PROFILE_FILENAME = "Profile.xml";
        /// <summary>
        /// Every file search here uses this pattern, so it matches any file ending in ".pfl"
        /// regardless of its folder.
        /// </summary>
        private const string PROFILE_SEARCH_PATTERN = "*" + PROFILE_FILE_EXTENSION;
        public static readonly string PROFILE_DIRECTORY_PATH = "Profiles";


        #region Type
        /// <summary>
        /// These values come from class names, so renaming Device, Option or Accessory changes
        /// them. The Device value is the family that merging and sub-profile lookup compare item
        /// CatalogFamily against.
        /// </summary>
        public static readonly string DEVICE_TYPE = typeof(Device).Name;
        public static readonly string OPTION_TYPE = typeof(Option).Name;
        public static readonly string ACCESSORY_TYPE = typeof(Accessory).Name;

        /// <summary>
        /// Only these five folder names are accepted as containers of profile files, and the match
        /// is case-sensitive. GetValidProfileFiles uses the result to decide whether to scan a
        /// folder itself or its child folders.
        /// </summary>
        public static bool IsValidProfileDirectoryName(string directoryName)
        {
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
        #endregion

        #region Event

        private EventHandler<RenameProfileEventArgs> _renameEvent;
        public event EventHandler<RenameProfileEventArgs> RenameEvent
        {
            // Lock-free subscription: the accessor reads the current delegate and builds the
            // combined one. It stores the result only if the field still holds what was read.
            // Otherwise it retries with the value CompareExchange returned, so concurrent
            // subscribers cannot overwrite each other.
            add
            {
                EventHandler<RenameProfileEventArgs> expectedHandler;
                EventHandler<RenameProfileEventArgs> _oldEvent = _renameEvent;
                do
                {
                    expectedHandler = _oldEvent;
                    EventHandler<RenameProfileEventArgs> newHandler = (EventHandler<RenameProfileEventArgs>)Delegate.Combine(expectedHandler, value);
                    _oldEvent = Interlocked.CompareExchange<EventHandler<RenameProfileEventArgs>>(ref _renameEvent, newHandler, expectedHandler);

                } while (_oldEvent != expectedHandler);

            }
            // Same compare-and-swap loop as add, using Delegate.Remove so a concurrent add or
            // remove is never lost.
            remove
            {
                EventHandler<RenameProfileEventArgs> expectedHandler;
                EventHandler<RenameProfileEventArgs> _oldEvent = _renameEvent;
                do
                {
                    expectedHandler = _oldEvent;
                    EventHandler<RenameProfileEventArgs> newHandler = (EventHandler<RenameProfileEventArgs>)Delegate.Remove(expectedHandler, value);
                    _oldEvent = Interlocked.CompareExchange<EventHandler<RenameProfileEventArgs>>(ref _renameEvent, newHandler, expectedHandler);
                } while (_oldEvent != expectedHandler);
            }
        }

        private EventHandler<DeleteProfileEventArgs> _deleteEvent;
        public event EventHandler<DeleteProfileEventArgs> DeleteEvent
        {
            // Same lock-free combine loop as RenameEvent, applied to the delete handler field.
            add
            {
                EventHandler<DeleteProfileEventArgs> expectedHandler;
                EventHandler<DeleteProfileEventArgs> _oldEvent = _deleteEvent;
                do
                {
                    expectedHandler = _oldEvent;
                    EventHandler<DeleteProfileEventArgs> newHandler = (EventHandler<DeleteProfileEventArgs>)Delegate.Combine(expectedHandler, value);
                    _oldEvent = Interlocked.CompareExchange<EventHandler<DeleteProfileEventArgs>>(ref _deleteEvent, newHandler, expectedHandler);
                } while (_oldEvent != expectedHandler);
            }
            // Same compare-and-swap removal loop as for RenameEvent.
            remove
            {
                EventHandler<DeleteProfileEventArgs> expectedHandler;
                EventHandler<DeleteProfileEventArgs> _oldEvent = _deleteEvent;
                do
                {
                    expectedHandler = _oldEvent;
                    EventHandler<DeleteProfileEventArgs> newHandler = (EventHandler<DeleteProfileEventArgs>)Delegate.Remove(expectedHandler, value);
                    _oldEvent = Interlocked.CompareExchange<EventHandler<DeleteProfileEventArgs>>(ref _deleteEvent, newHandler, expectedHandler);
                } while (_oldEvent != expectedHandler);
            }
        }
        #endregion

        #region Internal Attribute
        /// <summary>
        /// Guards _selectorHasExited when it is read or set through IsSelectorClosed and the exit
        /// handler.
        /// </summary>
        private Object _lock = new Object();
        static private ProfileManager instance;
        /// <summary>
        /// Cache key format "name/family"; for example, a profile "Pump" in family "Device" is
        /// stored under "Pump/Device".
        /// </summary>
        private static string QUICK_PROFILE_ACCESS_KEY = "{0}/{1}";
        /// <summary>
        /// Static cache of loaded profiles, recreated empty by the constructor; GetProfile, Save
        /// and Delete all go through it.
        /// </summary>
        private static Dictionary<string, IProfile> _quickProfileAccess;
        private IProductSelectorManager _productSelector;
        /// <summary>
        /// Reference copy of the profile as it was before the selector opened;
        /// ConfirmRenamingOnExit compares it with the selector's profile.
        /// </summary>
        private IProfile _editedProfile = null;
        /// <summary>
        /// Set to true by Create and false by Edit; it chooses which save branch
        /// ConfirmRenamingOnExit takes.
        /// </summary>
        private bool _creatingProfile = false;
        private static Interface.Application.IEnvironment _env = ApplicationContext.Environment;
        
        /// <summary>
        /// Both folder paths are computed once, when the type is initialized, from the application
        /// environment.
        /// </summary>
        public readonly static string DefaultProfilesDirectoryPath = Path.Combine(_env.ResourcesPath, PROFILE_DIRECTORY_PATH);
        public readonly static string UserProfilesDirectoryPath = Path.Combine(_env.SavedApplicationsDirectoryPath, PROFILE_DIRECTORY_PATH);
        
        /// <summary>
        /// Collects every file path that Load failed to read; entries are only ever appended.
        /// </summary>
        private List<string> MissingProfileList = new List<string>();
        private static bool _selectorHasExited;
        #endregion

        #region Constructor

        private ProfileManager()
        {
            // Starts with the selector marked as not exited; the Exit notification sets it back to
            // true.
            _selectorHasExited = false;

            _quickProfileAccess= new Dictionary<string, IProfile>();

            // Seeds the user profile folder from the shipped defaults so that user-workspace
            // lookups can find them.
            FileTools.Copy(DefaultProfilesDirectoryPath, UserProfilesDirectoryPath, false);


            // Subscribes only to navigation notifications from the product selector core module.
            // The handler casts their arguments to screen-change arguments.
            EventEnabler eventSubscription = new EventEnabler(new IEventPattern[]{
                new EventPattern(){ Type = Interface.Event.EventType.Notification.ToString(),
                    Family = "Navigation",
                    ModuleName = "SE.PSxBuilder.ProductSelector.Core",
                    OnEventRaised = OnSelectorExitEventReceived 
                }
                });
            ApplicationContext.EventManager.Subscribe(eventSubscription);
        }
        #endregion

        #region Accessors

        /// <summary>
        /// The instance is created on first access, so the default-profile copy and the event
        /// subscription run at that moment.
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

        public bool IsSelectorClosed
        {
            get
            {
                lock (_lock)
                {
                    return _selectorHasExited;
                }
            }
            set
            {
                lock (_lock)
                {
                    _selectorHasExited = true;
                }
            }
        }

        public IProductSelectorManager ProductSelector
        {
            get
            {
                return _productSelector;
            }
        }

        /// <summary>
        /// Recomputed on every call, so it follows any change to the environment's project folder.
        /// </summary>
        public static string ProjectProfilesDirectoryPath
        {
            get
            {
                return Path.Combine(_env.ProjectFolder, PROFILE_DIRECTORY_PATH);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Acts only on the "Exit" screen. Pending edits are saved first and the exited flag is set
        /// after, so anyone polling IsSelectorClosed sees true only after the save has run.
        /// </summary>
        private void OnSelectorExitEventReceived(Interface.Event.IEvent theEvent, Interface.EventArgs.IEventContextEventArgs theEventContext = null)
        {
            Interface.EventArgs.IScreenChangedEventArgs args = (Interface.EventArgs.IScreenChangedEventArgs)theEvent.EventArgs;

            if (args.ScreenName == "Exit")
            {
                // Dereferences _productSelector, so SetProductSelectorManager must have been
                // called before any selector notification arrives.
                if (_productSelector.Profile != null)
                    ConfirmRenamingOnExit();
                lock (_lock)
                {
                    _selectorHasExited = true;
                }

            }
        }

        /// <summary>
        /// Saves the selector's profile only when a reference copy exists, the settings allow
        /// saving, and the selector holds a profile. Every path inside that branch saves under the
        /// selector profile's current name. When saving does not apply, the first profile seen is
        /// kept as the reference.
        /// </summary>
        private IProfile ConfirmRenamingOnExit()
        {
            if (_editedProfile != null && !_productSelector.Settings.DoNotSaveProfile && _productSelector.Profile != null)
            {
                // ProfileExists is called with an empty type, so it checks names across every
                // family in the project and user folders.
                if (!_productSelector.Settings.SilentOverwrite &&
                    ProfileExists(_productSelector.Profile.Name))
                {
                    Save(_productSelector.Profile);
                    return _editedProfile;
                }
                if (_creatingProfile)
                {
     
                    Save(_productSelector.Profile);
                }
                else
                {
                    if (_editedProfile.Name != _productSelector.Profile.Name &&
                        _productSelector.Settings.AllowRenameEvent)
                    {
                        if (!string.IsNullOrEmpty(_productSelector.Profile.Name) &&
                            !string.IsNullOrEmpty(_editedProfile.Name) &&
                            _editedProfile.Name != _productSelector.Profile.Name)
                        {
                           
                        }
                    }
                    // The save uses the selector profile's current name, so a file under the old
                    // reference name is not touched here; Rename is the method that removes it.
                    Save(_productSelector.Profile);
                }
            }
            else
            {
                // Keeps the first known profile as the reference instead of replacing it on later
                // exits.
                if (_editedProfile == null)
                {
                    _editedProfile = _productSelector.Profile;
                }
            }
            return _editedProfile;
        }

        /// <summary>
        /// Show Product Selector in order to configure profile
        /// </summary>
        private IProfile ShowSelector()
        {
            // Returns whatever profile the selector holds once its ShowSelector call returns.
            _productSelector.ShowSelector();
            return _productSelector.Profile;
        }

        /// <summary>
        /// Allow Profile Merging
        /// </summary>
        private IItemPackage FindSubProfileFromDeviceReference(string reference, IProfile profile)
        {
            // Returns the first package whose items include a Device-family entry with a non-null
            // Item and the given reference; it returns null when the profile is null or nothing
            // matches. For example, reference "X1" finds the package that contains device X1.
            IItemPackage productItem;
            if (profile == null)
                return null;
            foreach (IItemPackage itemPackage in profile.Items)
            {
                productItem = itemPackage.Items
                    .FirstOrDefault(p=>p.Item != null && p.CatalogFamily == DEVICE_TYPE && p.Reference == reference);
                if (productItem != null)
                    return itemPackage;
            }
            return null;
        }

        private bool AddProfileToQuickAccessDictionary(IProfile profile)
        {   
            // Rejects a null profile, a null name or an empty-string family. A null family passes
            // this check and produces a key such as "Pump/".
            if (profile == null ||profile.Name == null || profile.CatalogFamily == "")
            {
                if (profile == null)
                    ApplicationContext.Logger.Debug(string.Format("profile is null"));
                else
                    ApplicationContext.Logger.Debug(string.Format("profile {0}, catalog {1}",profile.Name,profile.CatalogFamily));
                return false;
            }
            string key = string.Format(QUICK_PROFILE_ACCESS_KEY, profile.Name, profile.CatalogFamily);
            lock (_quickProfileAccess)
            {
                // The indexer overwrites an existing entry with the same key, so a re-saved or
                // reloaded profile replaces the cached one.
                _quickProfileAccess[key] = profile;
            }
            return true;
        }

        /// <summary>
        /// When oldName is given, it builds the key from that name. A renamed profile's old entry,
        /// such as "OldPump/Device", can then be removed while the object already carries its new
        /// name. Any exception yields false.
        /// </summary>
        private bool RemoveProfileFromQuickAccessDictionary(IProfile profile, string oldName = null)
        {
            if (profile == null || profile.Name == null || profile.CatalogFamily == "")
            {
                if (profile == null)
                    ApplicationContext.Logger.Debug(string.Format("profile is null"));
                else
                    ApplicationContext.Logger.Debug(string.Format("profile {0}, catalog {1}", profile.Name, profile.CatalogFamily));
                return false;
            }
            try
            {
                string name = profile.Name;
                if (oldName != null)
                    name = oldName;
                string key = string.Format(QUICK_PROFILE_ACCESS_KEY, name, profile.CatalogFamily);
                return _quickProfileAccess.Remove(key);
            }
            catch { }

            return false;
        }

        private void RaiseRenameEvent(string oldName, IProfile newProfile)
        {
            // Fires only when there is at least one subscriber and a non-null profile.
            if (_renameEvent != null && newProfile != null)
                _renameEvent(this, new RenameProfileEventArgs(oldName, newProfile));
        }
        private void RaiseDeleteEvent(IProfile profile)
        {
            if (_deleteEvent != null && profile != null)
                _deleteEvent(this, new DeleteProfileEventArgs(profile));
        }



        #endregion

        #region Public Methods

        public IEnumerable<string> GetValidProfileFiles(string path)
        {
            List<string> profileFileCollection = new List<string>();

            DirectoryInfo currentDirectory = new DirectoryInfo(path);

            if (ProfileManager.IsValidProfileDirectoryName(currentDirectory.Name))
            {
                // The directory is searched recursively, so profiles in nested subfolders of an
                // accepted folder are included too.
                profileFileCollection.AddRange(Directory.EnumerateFiles(path, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories));
            }
            else
            {
                string[] productDirectories = Directory.GetDirectories(path);
                foreach (string dir in productDirectories)
                {
                    currentDirectory = new DirectoryInfo(dir);
                    if (ProfileManager.IsValidProfileDirectoryName(currentDirectory.Name))
                        profileFileCollection.AddRange(Directory.EnumerateFiles(dir, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories));
                    else
                        ApplicationContext.Logger.Warning("The directory '{0}' is not a valid profile directory and will be ignored", dir);
                }
            }

            return profileFileCollection;
        }

        /// <summary>
        /// This method returns the profile object list build from a catalog type (ex : Device,Software,...) or directory in Profiles folder
        /// </summary>
        /// <param name="type"></param>
        /// <param name="forceReload"></param>
        /// <returns></returns>
        public List<IProfile> GetProfileList(string type = "",bool forceReload = false,Interface.Manager.Enum.ProfileLocationEnum profileLocation = Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)
        {
            // Gathers file paths from the project folder first and then, for
            // ALL_WRITABLE_LOCATIONS only, from the user folder. Each file is turned into a
            // profile through GetProfile. Any exception is logged and the profiles gathered so far
            // are returned.
            List<IProfile> profileList = new List<IProfile>();
            try
            {

                string path = ProjectProfilesDirectoryPath;

                if (type != "")
                    path = Path.Combine(path, type);

                var profileFileCollection = new List<string>();

                if (Directory.Exists(path))
                    profileFileCollection.AddRange(GetValidProfileFiles(path));

                if (profileLocation == Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)
                {
                    // With the default empty type, Path.Combine returns the user folder root,
                    // which GetValidProfileFiles then scans child folder by child folder.
                    path = Path.Combine(UserProfilesDirectoryPath, type);

                    if (Directory.Exists(path))
                        profileFileCollection.AddRange(GetValidProfileFiles(path));
                }

                foreach (string file in profileFileCollection)
                {

                    // A file under the project folder is looked up in the project folder only;
                    // other files keep the requested location.
                    var fileLocation = file.StartsWith(ProjectProfilesDirectoryPath)
                        ? Interface.Manager.Enum.ProfileLocationEnum.PROJECT_LOCATION : profileLocation;

                    // The profile name is the file name without its extension:
                    // ".../Device/Pump.pfl" gives "Pump". The requested type, possibly empty, is
                    // passed rather than the file's folder.
                    var profile = GetProfile(Path.GetFileNameWithoutExtension(file), type, forceLoad: forceReload, profileLocation: fileLocation);
                    // The first profile with a given name wins, and project files are listed
                    // first, so a project copy hides a user copy of the same name.
                    if (profile != null && profileList.All(p => p.Name != profile.Name))
                        profileList.Add(profile);
                }
            }
            catch
            {
                ApplicationContext.Logger.Debug(string.Format("Error while retrieving profiles for {0} in location {1}", 
                    type.ToString(),profileLocation.ToString()));
            }
            return profileList;
        }

        /// <summary>
        /// this method returns a profile name list associated with a resource type and/or in a localisation
        /// </summary>
        /// <param name="type"></param>
        /// <param name="profileLocation"></param>
        /// <returns></returns>
        public List<string> GetProfileNameListFromCatalogType(string type = "",Interface.Manager.Enum.ProfileLocationEnum profileLocation = Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)
        {
            try
            {
                // GetProfileList catches its own errors; this catch covers the name projection.
                return GetProfileList(type,profileLocation:profileLocation).Select(prof=>prof.Name).ToList();
            }
            catch
            {
                return new List<string>();
            }
        }

        public IProfile GetProfile(string name, string type = "", bool forceLoad = false, Interface.Manager.Enum.ProfileLocationEnum profileLocation = Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)
        {
            // With a type, the lookup uses the exact key. With an empty type, it takes the first
            // cached key starting with "name/": "Pump" matches "Pump/Device" or "Pump/Software",
            // whichever the dictionary enumerates first.
            string key = string.Format(QUICK_PROFILE_ACCESS_KEY, name, type);

            IProfile result = null;

            if (type == "")
            {
                lock (_quickProfileAccess)
                {

                    var filteredProfile = _quickProfileAccess.FirstOrDefault(el=>el.Key.StartsWith(string.Format(QUICK_PROFILE_ACCESS_KEY, name, "")));
                    if(!string.IsNullOrEmpty(filteredProfile.Key))
                        result = filteredProfile.Value;
                }
            }
            else
            {
                if (_quickProfileAccess.ContainsKey(key))
                    result = _quickProfileAccess[key];
            }

            var profile = result;
            // A cache miss or forceLoad triggers a reload from disk. When the profile was cached,
            // its own name and family are used for the file lookup instead of the arguments.
            if (result == null || forceLoad)
            {
                // With ALL_WRITABLE_LOCATIONS, both blocks run with the same location argument, so
                // the same file lookup is made twice and the second load's result is the one kept.
                if (profileLocation == Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS
                    || profileLocation == Interface.Manager.Enum.ProfileLocationEnum.USER_WORKSPACE_LOCATION)
                {
                    profile = Load(GetProfilePathFromNameAndCatalogType(result == null ? name : result.Name,
                        result == null ? type : result.CatalogFamily, profileLocation));
                    if(profile != null)
                        AddProfileToQuickAccessDictionary(profile);
                }

                // The second load replaces profile even when it returns null, so a failed second
                // read leaves profile null and the method returns null.
                if (profileLocation == Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS
                    || profileLocation == Interface.Manager.Enum.ProfileLocationEnum.PROJECT_LOCATION)
                {
                    profile = Load(GetProfilePathFromNameAndCatalogType(result == null ? name : result.Name,
                        result == null ? type : result.CatalogFamily, profileLocation));
                    if (profile != null)
                        AddProfileToQuickAccessDictionary(profile);
                }
            

                if (profile == null)
                    return null;
            }
            // Returns the cached instance for the loaded profile's name and family, not the
            // freshly loaded object, so every caller shares one object per key. When the entry was
            // never added, for example with an empty family, the lookup throws and null is
            // returned.
            key = string.Format(QUICK_PROFILE_ACCESS_KEY, profile.Name, profile.CatalogFamily);
            try
            {
                return _quickProfileAccess[key];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Merge profile and subitems into new profile
        /// </summary>
        /// <param name="NewProfile"></param>
        /// <param name="OldProfile"></param>
        /// <returns></returns>
        public IProfile MergeProfiles(IProfile NewProfile, IProfile OldProfile)
        {
            // A new profile that is null or has no items yields the old profile unchanged.
            if(NewProfile == null || NewProfile.Items == null || NewProfile.Items.Count() == 0)
                return OldProfile;
            if (OldProfile == null || NewProfile.Items == null || NewProfile.Items.Count() == 0)
                return NewProfile;

            IItemPackage oldDeviceAsItem;
            IItemPackage newDeviceAsItem;
            // Each old package whose Device item's reference is missing from NewProfile is added
            // to it. Packages without a Device item are dropped. If the old profile has devices A
            // and B and the new one has A, B's package is added.
            foreach (IItemPackage deviceItem in OldProfile.Items)
            {
                if (deviceItem.Items != null)
                {
                    oldDeviceAsItem = deviceItem.Items.FirstOrDefault(p=>p.Item != null && p.CatalogFamily == DEVICE_TYPE);
                    if (oldDeviceAsItem != null)
                    {
                        newDeviceAsItem = FindSubProfileFromDeviceReference(oldDeviceAsItem.Reference, NewProfile);
                        if(newDeviceAsItem == null)
                        {
                            NewProfile.AddPackage(deviceItem);
                        }
                    }
                }
            }
            // NewProfile is modified in place and returned.
            return NewProfile;
        }

        /// <summary>
        /// this method exist or not a profile with selected name 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="profileLocation"></param>
        /// <returns></returns>
        public bool ProfileExists(string name, string type = "",Interface.Manager.Enum.ProfileLocationEnum profileLocation = Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)
        {
            // Builds the full profile list, which may load files from disk, and compares names
            // exactly and case-sensitively.
            return GetProfileNameListFromCatalogType(type,profileLocation).Any(profileName=> profileName == name);
        }

        public IProfile Load(string filePath)
        {
            // A blank path returns null without logging, which is what GetProfile gets when no
            // file was found.
            if (string.IsNullOrWhiteSpace(filePath))
                return null;

            var profileModel = new ProfileModel();
            // On failure the path is logged and recorded in MissingProfileList, and null is
            // returned.
            if (!profileModel.Load(new FileEventArgs(filePath)).IsOperationSuccessful)
            {
                ApplicationContext.Logger.Error(string.Format("Could not load profile {0}", filePath));
                MissingProfileList.Add(filePath);
                return null;
            }

            return profileModel.Data;
        }

        public bool Save(IProfile profile = null, string filePath = null)
        {
            // Without an argument the selector's current profile is saved; without a selector,
            // nothing is saved.
            if(profile == null)
            {
                if (_productSelector == null)
                    return false;
                profile = _productSelector.Profile;
            }
            if (string.IsNullOrEmpty(profile.Name))
                return false;
            // The default target is project/family/name.pfl, and a second copy goes to
            // user/family/name.pfl when the paths differ. Saving "Pump" in "Device" writes both
            // "…/Project/Profiles/Device/Pump.pfl" and "…/Profiles/Device/Pump.pfl" under the user
            // folder.
            string userFilePath = Path.Combine(UserProfilesDirectoryPath, profile.CatalogFamily, profile.Name + PROFILE_FILE_EXTENSION);
                if (filePath == null)
                {
                    filePath = Path.Combine(ProjectProfilesDirectoryPath,
                    profile.CatalogFamily, profile.Name + PROFILE_FILE_EXTENSION);
                }

            bool saveResult = SerializeHelper<Profile.Profile>.Save(profile as Profile.Profile, filePath);
            // The result is true if either write succeeded, and the profile is cached only in that
            // case.
            if (filePath != userFilePath)
                saveResult |= SerializeHelper<Profile.Profile>.Save(profile as Profile.Profile, userFilePath);

            if (saveResult)
                saveResult |= AddProfileToQuickAccessDictionary(profile);
            return saveResult;
        }

        /// <summary>
        /// Requires a name and a non-blank family. An existing project file counts as success and
        /// is left unchanged; otherwise Save writes the project copy and the user copy.
        /// </summary>
        public bool SaveToProjectFolder(IProfile profile)
        {
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;
            if (string.IsNullOrWhiteSpace(profile.CatalogFamily))
                return false;

            string filePath = Path.Combine(ProjectProfilesDirectoryPath, profile.CatalogFamily, profile.Name + PROFILE_FILE_EXTENSION);
            if (File.Exists(filePath))
                return true;

            return Save(profile, filePath);
        }

        public bool Rename(string oldName, IProfile profile)
        {
            if (string.IsNullOrEmpty(oldName))
                return false;
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;

            // Removes the files and cache entry under the old name, then saves under the new name.
            // Only the outcome of Save is reported, so missing old files do not make the rename
            // fail. The rename event fires only after a successful save.
            bool result = Delete(profile, oldName);
            result = Save(profile);
            if (!result)
                return result;
            RaiseRenameEvent(oldName, profile);
            return result;
        }

        public bool Delete(IProfile profile, string oldName = null)
        {
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;
            bool result = false;
            try
            {
                // Files are looked up under oldName when given, which lets Rename delete files
                // saved under the previous name.
                string name = oldName ?? profile.Name;
                // A PROJECT_LOCATION lookup searches every subfolder of the project profiles
                // folder, so the first file with this name in any family is the one deleted.
                string filePath = GetProfilePathFromNameAndCatalogType(name,profile.CatalogFamily,Interface.Manager.Enum.ProfileLocationEnum.PROJECT_LOCATION);
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    File.Delete(filePath);
                    result = true;
                }

                filePath = GetProfilePathFromNameAndCatalogType(name, profile.CatalogFamily, Interface.Manager.Enum.ProfileLocationEnum.USER_WORKSPACE_LOCATION);
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    // The delete event is raised only for the user-workspace copy, and before that
                    // file is removed.
                    RaiseDeleteEvent(profile);
                    File.Delete(filePath);
                    result = true;
                }


                // When the cache entry cannot be removed, the method returns false even if files
                // were deleted. An exception returns whatever result had been reached.
                return RemoveProfileFromQuickAccessDictionary(profile, name) ? result : false;
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Removes only the project copy and leaves the user copy and the cache entry untouched;
        /// the delete event is raised before the file is removed.
        /// </summary>
        public bool DeleteFromProject(IProfile profile)
        {
            if (profile == null || string.IsNullOrEmpty(profile.Name))
                return false;
            try
            {
                string filePath = GetProfilePathFromNameAndCatalogType(profile.Name,profile.CatalogFamily,Interface.Manager.Enum.ProfileLocationEnum.PROJECT_LOCATION);
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    RaiseDeleteEvent(profile);
                    File.Delete(filePath);
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Create an empty profile
        /// </summary>
        /// <returns></returns>
        public IProfile CreateEmptyProfile(string profileName = null)
        {
            
            // The new profile takes the selector's current family and catalog. It becomes the
            // selector's profile and its clone becomes the reference copy; without a name
            // argument, Name keeps the Profile default.
            Profile.Profile profile = new Profile.Profile() {CatalogFamily = _productSelector.CurrentCatalogFamily,CatalogName=_productSelector.CurrentCatalogName };
            if (profileName != null)
                profile.Name = profileName;

            _productSelector.Profile = profile;
            _editedProfile = (IProfile)profile.Clone();
            return profile;
        }

        public IProfile CreateFrom(IProfile templateProfile, ISelectorSettings settings = null)
        {
            // The clone is placed in the selector under the fixed name "New Profile". Create is
            // then called with createNewProfile false, so no empty profile replaces the clone.
            string profileName = "New Profile";

            IProfile clonedProfile = (IProfile)templateProfile.Clone();
            clonedProfile.Name = profileName;
            _productSelector.Profile = clonedProfile;

            return Create(clonedProfile.CatalogFamily, clonedProfile.CatalogName,profileName, settings, false);
        }


        public IProfile Create(string catalogFamily, string catalogName = null, string profileName = null, ISelectorSettings settings = null, bool createNewProfile = true)
        {
            // The assert applies only in debug builds; release builds continue with a null family.
            Debug.Assert(catalogFamily != null);

            _selectorHasExited = false;

            _productSelector.Settings = settings;
            _productSelector.CurrentCatalogFamily = catalogFamily;
            if (catalogName != null)
                _productSelector.CurrentCatalogName = catalogName;

            // An empty profile is created only when a catalog name is known; otherwise the
            // selector keeps whatever profile it already holds.
            if (_productSelector.CurrentCatalogName != null && createNewProfile)
            {

                CreateEmptyProfile(profileName);
            }

            // The reference copy is a clone, so changes made in the selector do not alter it.
            if (_productSelector.Profile != null)
                _editedProfile = (IProfile)_productSelector.Profile.Clone();

            _creatingProfile = true;

            return ShowSelector();
        }

        /// <summary>
        /// The selector works on a clone while the reference is the caller's original object. On
        /// exit, the original name is compared with the edited copy's name.
        /// </summary>
        public IProfile Edit(IProfile profile, ISelectorSettings settings = null)
        {
            Debug.Assert(profile != null);
            Debug.Assert(!string.IsNullOrWhiteSpace(profile.CatalogName));

            _selectorHasExited = false;

            _productSelector.Settings = settings;

            _productSelector.Profile = (IProfile)profile.Clone();
            _productSelector.CurrentCatalogName = profile.CatalogName;

            _editedProfile = profile;

            _creatingProfile = false;
            return ShowSelector();
        }
        #endregion

        /// <summary>
        /// Must be called before Create, Edit, CreateEmptyProfile or any Exit notification, because
        /// each of them dereferences _productSelector.
        /// </summary>
        public void SetProductSelectorManager(IProductSelectorManager productSelectorManager)
        {
            _productSelector = productSelectorManager;
        }


        /// <summary>
        /// The first search covers the whole project profiles folder recursively, or user/family
        /// when USER_WORKSPACE_LOCATION is given with a family. ALL_WRITABLE_LOCATIONS adds a
        /// second search of the user folder, narrowed to the family if one is given. The first file
        /// whose name without extension equals the name exactly is returned; otherwise the result
        /// is an empty string.
        /// </summary>
        public string GetProfilePathFromNameAndCatalogType(string name,string family = "",Interface.Manager.Enum.ProfileLocationEnum profileLocation = Interface.Manager.Enum.ProfileLocationEnum.PROJECT_LOCATION)
        {
            string path = ProjectProfilesDirectoryPath;
            // USER_WORKSPACE_LOCATION with an empty family falls through to the project folder
            // search.
            if (profileLocation == Interface.Manager.Enum.ProfileLocationEnum.USER_WORKSPACE_LOCATION && family != "")
                path = Path.Combine(UserProfilesDirectoryPath,family);
            if (Directory.Exists(path))
            {
                var files = Directory.EnumerateFiles(path, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    if (Path.GetFileNameWithoutExtension(file) == name)
                    {
                        return file;
                    }
                }
            }

            if (profileLocation == Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS)
            {
                path = family == "" ? UserProfilesDirectoryPath : Path.Combine(UserProfilesDirectoryPath,family);
                // A missing user folder returns an empty string, which Load treats as "not found".
                if (!Directory.Exists(path))
                    return string.Empty;
                var files = Directory.EnumerateFiles(path, PROFILE_SEARCH_PATTERN, SearchOption.AllDirectories);
                foreach (var file in files)
                {
                    if (Path.GetFileNameWithoutExtension(file) == name)
                    {
                        return file;
                    }
                }
            }
            return string.Empty;
        }
    }
}
