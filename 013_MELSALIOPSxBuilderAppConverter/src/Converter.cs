/*
 * Converts a project saved in the older V1 layout into the V2 models and writes it back as a
 * project archive. The file entry point unzips the archive into the environment's project folder,
 * and Plant.xml there decides whether conversion is needed. The directory entry point then moves
 * the original files into a V1 working copy and converts, from that copy and in this order,
 * project information, profiles, the plant with each control unit, and the bill of material.
 * Models and reload requests travel through the application event manager, whose ModelUpdated
 * notifications this class also caches. Finally the project folder is zipped into the chosen
 * output file.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.AppConverter.V1.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.ConfigurationBuilder;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using ProfileManager = MELSALIO.PSxBuilder.AppConverter.V2.Catalog.ProfileManager;

namespace MELSALIO.PSxBuilder.AppConverter
{
    public class Converter
    {
        /// <summary>
        /// Target versions handed to IsConvertionRequired as the CurrentVersion of the model that
        /// decides ConvertionRequired. Plant.xml is checked against the plant value and each
        /// profile file against the profile value. These are readonly instance fields rather than
        /// constants, so each Converter carries its own copy.
        /// </summary>
        public readonly string CURRENT_PLANT_VERSION = Constants.XML_VERSION_02_00;
        public readonly string CURRENT_BILL_OF_MATERIAL_VERSION = Constants.XML_VERSION_03_00;
        public readonly string CURRENT_PROFILE_VERSION = Constants.XML_VERSION_02_00;

        #region Constants

        /// <summary>
        /// CURRENT_NAMESPACE is the ModuleName of the user-log notifications raised when a
        /// conversion step fails but processing goes on. V1_DIRECTORY_PATH is the subfolder of the
        /// temporary project folder that receives the original files before conversion reads them
        /// back.
        /// </summary>
        public const string   CURRENT_NAMESPACE                       = "SE.PSxBuilder.AppConverter";
        public const string   V1_DIRECTORY_PATH                       = "V1";
        /// <summary>
        /// V1 category keys that have no category of the same name in V2. When the exact name match
        /// fails, ConvertOldAutomaticConfiguration maps them to the V2 categories Name, Comment and
        /// Wiring respectively.
        /// </summary>
        public const string   CATEGORY_KEY_AREA_NAME                  = "AreaName";
        public const string   CATEGORY_KEY_AREA_COMMENT               = "AreaComment";
        public const string   CATEGORY_KEY_CABLE_LENGTH               = "CableLength";
        /// <summary>
        /// V1 field keys handled by the fallback switch in ConvertOldAutomaticConfiguration when no
        /// V2 field has the same key. Some map to one V2 field, while the container keys try
        /// several V2 fields in a fixed order.
        /// </summary>
        public const string   FIELD_KEY_AREA_NAME                     = "AreaName";
        public const string   FIELD_KEY_AREA_COMMENT                  = "AreaComment";
        public const string   FIELD_KEY_MAIN_RACK_SELECTION           = "MainRackSelection";
        public const string   FIELD_KEY_EXTENDED_RACK_SELECTION       = "ExtendedRackSelection";
        public const string   FIELD_KEY_NETWORK_INTERFACE_CONFIGURATION = "NetworkInterfaceConfiguration";
        public const string   FIELD_KEY_MODULE_CONTAINER              = "ModuleContainer";
        public const string   FIELD_KEY_SEGMENT_CONTAINER             = "SegmentContainer";
        public const string   FIELD_KEY_IS_AUTOMATIC_SELECTION_ENABLED = "IsAutomaticSelectionEnabled";

        #endregion

        #region Private Members

        private ConfigurationBuilder                    _builder;
        private V2.Utilities.Event.EventEnabler         _projectInfoModelUpdated;
        private V2.Utilities.Event.EventEnabler         _billOfMaterialModelUpdated;

        #endregion

        #region Constructor

        /// <summary>
        /// Registers two handlers with the application event manager as soon as a converter is
        /// created. ModelUpdated notifications from the project information module go to
        /// OnProjectInformationUpdated, and those from the bill of material module go to
        /// OnBillOfMaterialUpdated. Those handlers are the only writers of the ProjectInformation
        /// and BillOfMaterial properties, so both stay null until such a notification arrives.
        /// </summary>
        public Converter()
        {
            _builder = ConfigurationBuilder.Instance;
            
            _projectInfoModelUpdated = new V2.Utilities.Event.EventEnabler(new IEventPattern[]{
                new EventPattern(EventType.Notification, "ModelUpdated", OnProjectInformationUpdated, Constants.ProjectInformation_MODULE_NAME)
            });
            
            _billOfMaterialModelUpdated = new V2.Utilities.Event.EventEnabler(new IEventPattern[]{
                new EventPattern(EventType.Notification, "ModelUpdated", OnBillOfMaterialUpdated, Constants.BillOfMaterial_MODULE_NAME)
            });
            
            
            ApplicationContext.EventManager.Subscribe(_projectInfoModelUpdated);
            ApplicationContext.EventManager.Subscribe(_billOfMaterialModelUpdated);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Plant is assigned in FromProject once every control unit has been converted. All five
        /// properties can be set only from inside this class.
        /// </summary>
        public IProfile Profile { get; private set; }
        public IPlant Plant { get; private set; }
        public V1.Interface.Plant.IControlUnit ControlUnit { get; private set; }
        public IProjectInformation ProjectInformation { get; private set; }
        public IItem BillOfMaterial { get; private set; }

        #endregion

        #region Method

        /// <summary>
        /// Unzips the archive into the project folder first, replacing whatever that folder held,
        /// and only then looks for Plant.xml there. A failed extraction returns false, so a caller
        /// cannot tell an unreadable archive from a project that is already current. The folder
        /// stays extracted afterwards, which is where FromProject(IDirectoryEventArgs) reads from.
        /// </summary>
        public bool IsConvertionRequiredForProjectFile(IFileEventArgs fileEventArgs)
        {
            var _result = ExtractProject(fileEventArgs);

            return _result.IsOperationSuccessful
                   && IsConvertionRequiredForProjectFile(new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder));
        }

        /// <summary>
        /// Checks Plant.xml, with root element Plant, in the given directory. A missing or
        /// unloadable file yields false, because IsConvertionRequired needs a successful load
        /// before it reports a conversion.
        /// </summary>
        public bool IsConvertionRequiredForProjectFile(IDirectoryEventArgs directoryEventArgs)
        {
            return IsConvertionRequired(Path.Combine(directoryEventArgs.Directory.FullName, "Plant.xml"), CURRENT_PLANT_VERSION, "Plant");
        }

        /// <summary>
        /// Runs the whole conversion on an already extracted project folder and then saves the
        /// archive. Only the argument checks, a failing V1 load and the invalid-version guard
        /// return a bad result before saving. Failures while converting project information,
        /// profiles or the bill of material are logged or announced, and processing continues. The
        /// two optional file arguments only choose the output archive. The final result is the one
        /// from SaveProject, or good when no output file can be chosen.
        /// </summary>
        public IOperationResult FromProject(IDirectoryEventArgs directoryEventArgs, IFileEventArgs inputFileEventArgs = null, IFileEventArgs newFileEventArgs = null)
        {
            #region Checking directory

            if (directoryEventArgs == null || directoryEventArgs.Directory == null)
                return OperationResult.GetBadOperationResult("Directory argument cannot be processed");

            if (!directoryEventArgs.Directory.Exists)
                return OperationResult.GetBadOperationResult($"Directory {directoryEventArgs.Directory.FullName} does not exists");

            #endregion

            #region Converting project if needed

            // Everything up to the end of this block runs only for an old project. A current
            // project goes straight to the Load and Save events and the rezip below.
            if (IsConvertionRequiredForProjectFile(directoryEventArgs))
            {
                ApplicationContext.Logger.Information($"Convertion pending in directory {directoryEventArgs.Directory.FullName}");

                // The V1 model reads the old files directly from the folder being converted, so it
                // must load before SaveOriginalFiles empties that folder.
                var _plantModel = new V1.Plant.PlantModel();

                // Loading plant
                var _isPlantModelLoaded = _plantModel.LoadFromDir(directoryEventArgs.Directory.FullName);
                if (!_isPlantModelLoaded)
                {
                    var _errorMessage = $"Cannot open project at previous version {_plantModel.CurrentVersion}";
                    ApplicationContext.Logger.Error(_errorMessage);
                    return OperationResult.GetBadOperationResult(_errorMessage);
                }

                // Controlling V1 loaded version
                if (_plantModel.DataModel.ControlUnits.Count > 0)
                {
                    // Only the first control unit is inspected. If its automatic configuration
                    // already has a non-null LocalArea, the model is treated as an invalid V1
                    // version and conversion stops before any file is moved. A plant with no
                    // control units skips this guard.
                    var unitLocalArea = _plantModel.DataModel.ControlUnits[0].AutomaticConfiguration.LocalArea;
                    
                    if (unitLocalArea != null)
                    {
                        var _message = $"Trying to open a falsy V1 version {_plantModel.CurrentVersion}! Stopping here.";
                        ApplicationContext.Logger.Error(_message);
                        return OperationResult.GetBadOperationResult(_message);
                    }
                }

                // The original files end up in TmpProjectFolder\V1. After SaveOriginalFiles the
                // project folder is empty, so every later step reads old data from this copy and
                // writes new data into the project folder.
                var _destinationDirectory = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, V1_DIRECTORY_PATH);

                // Copying the files
                SaveOriginalFiles(directoryEventArgs.Directory.FullName, _destinationDirectory);
                
                // Project information is converted first. On failure a user-log notification with
                // infinite duration is raised and the plant is still converted.
                var _projectInfoResult = FromProjectInformation(new DirectoryEventArgs(_destinationDirectory));
                if(!_projectInfoResult.IsOperationSuccessful)
                {
                    var logevent = new Event(EventType.Notification, null)
                    {
                        Message    = "Cannot convert project information",
                        Family     = "UserLog",
                        ModuleName = CURRENT_NAMESPACE,
                        Duration   = Event.InfiniteDuration
                    };
                    
                    ApplicationContext.EventManager.Raise(logevent);
                    // We do not stop processing
                }

                #region Converting profiles

                // Profiles are looked for under the V1 copy, and a missing profile folder skips
                // this step. Each valid profile file is converted on its own, so one failure only
                // logs an error and moves on to the next file.
                var _profileDirectory = Path.Combine(_destinationDirectory, ProfileManager.PROFILE_DIRECTORY_PATH);

                // Converting profiles
                if (Directory.Exists(_profileDirectory))
                {
                    var _validProfileFiles = ProfileManager.Instance.GetValidProfileFiles(_profileDirectory);

                    foreach (var _profileFile in _validProfileFiles)
                    {
                        var _convertionResult = FromProfile(new FileEventArgs(_profileFile));
                        if (!_convertionResult.IsOperationSuccessful)
                        {
                            ApplicationContext.Logger.Error($"Cannot convert profile {_profileFile}");
                            continue;
                        }

                    }
                }

                #endregion

                #region PLant Conversion
                
                var _oldPlantModel = _plantModel.DataModel;

                // Only the plant's name and its two profile names are carried over at plant level.
                // Everything else is rebuilt per control unit below.
                var _plantDataModel = new V2.Plant.PlantDataModel {
                    Name                         = _oldPlantModel.Name,
                    ControlNetworkProfileName    = _oldPlantModel.ControlNetworkProfileName,
                    SoftwareConfigurationProfileName = _oldPlantModel.SoftwareConfigurationProfileName,
                };

                // Each V1 control unit becomes one V2 ControlUnitDataModel with the same name. Its
                // automatic configuration is rebuilt through the catalog and its legacy edition is
                // copied structurally. LastGeneratedTopology starts null, so no generated topology
                // is carried over.
                foreach (var _controlUnit in _oldPlantModel.ControlUnits)
                {
                    var _v2ControlUnit = new ControlUnitDataModel
                    {
                        Name                     = _controlUnit.Name,
                        AutomaticConfiguration   = ConvertOldAutomaticConfiguration(_controlUnit.AutomaticConfiguration),
                        LastGeneratedTopology    = null,
                        OldConfiguration         = ConvertOldControlUnitEdition(_controlUnit.OldConfiguration)
                    };
                    _plantDataModel.AddControlUnit(_v2ControlUnit);
                }

                // Statistics are refreshed after every control unit has been added and before the
                // model is published.
                _plantDataModel.UpdateStatistics();
                
                // In this order, the converted plant is published in an Update action to the
                // converter module, stored in Plant, and followed by a Save action for the project
                // folder.
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Update", new ModelEventArgs(_plantDataModel), Constants.Converter_MODULE_NAME));
                
                Plant = _plantDataModel;
                
                ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save", new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder), Constants.Converter_MODULE_NAME));
                
                #endregion
                
                #region Bill Of Material conversion
                // Bill of material conversion runs last, after the plant Save action. As with
                // project information, a failure is only announced and does not stop processing.
                var _bomConversionResult = FromBillOfMaterial(new DirectoryEventArgs(_destinationDirectory));
                if(!_bomConversionResult.IsOperationSuccessful)
                {
                    var logevent = new Event(EventType.Notification, null)
                    {
                        Message    = "Cannot convert bill of material",
                        Family     = "UserLog",
                        ModuleName = CURRENT_NAMESPACE,
                        Duration   = Event.InfiniteDuration
                    };
                    
                    ApplicationContext.EventManager.Raise(logevent);
                    // We do not stop processing
                }
                #endregion
            }

            // These two actions run for every project that reaches this point, converted or not.
            // The PSxBuilder module is asked to load and then save the project folder before it is
            // zipped.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load", new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder), Constants.PSxBuilder_MODULE_NAME));
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save", new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder), Constants.PSxBuilder_MODULE_NAME));
                
            // Starts as good, so the case with no usable output file below returns success.
            var _res = OperationResult.GetGoodOperationResult();

            FileInfo _outputFile = null;

            // The new file is preferred as output. Without it the input archive is overwritten,
            // and with neither the method returns good without writing any archive. The fallback
            // is still logged as an error.
            if (newFileEventArgs == null || newFileEventArgs.File == null)
            {
                ApplicationContext.Logger.Error($"Output file cannot be processed. Fallback to input file.");

                if (inputFileEventArgs == null || inputFileEventArgs.File == null)
                    return _res;

                _outputFile = inputFileEventArgs.File;
            }
            else
            {
                _outputFile = newFileEventArgs.File;
            }

            _res = SaveProject(_outputFile);

            #endregion

            return _res;
        }

        /// <summary>
        /// Zips the whole project folder into a temporary archive next to the output, then swaps it
        /// in. Any exception is caught and its inner message is logged when there is one. The
        /// exception is then turned into a bad result naming the output file, so callers never see
        /// it.
        /// </summary>
        private IOperationResult SaveProject(FileInfo outputFile)
        {
            var _res = OperationResult.GetGoodOperationResult();

            var _isOperationFailed = false;

            try
            {
                // The archive is first written to a temporary file, so the zip tool always writes a
                // new file. The existing archive is replaced only once zipping has succeeded.
                var _tmpOutputFile = Path.Combine(outputFile.DirectoryName, Path.GetFileNameWithoutExtension(outputFile.Name) + ".tmp" + outputFile.Extension);
                // Worked name: for an output D:\p\Site.zip the temporary archive is
                // D:\p\Site.tmp.zip. A leftover from an earlier run is removed first so zipping
                // starts from nothing.
                if (File.Exists(_tmpOutputFile))
                    File.Delete(_tmpOutputFile);

                // The source is the project folder followed by \*, which selects the folder's
                // contents. A false return from the zip tool marks failure without throwing, and
                // the existing output file is then left untouched.
                if (!ZipTool.Zip(ApplicationContext.Environment.ProjectFolder + "\\*", _tmpOutputFile, true))
                    _isOperationFailed = true;
                else
                {
                    // The two-argument File.Move does not overwrite an existing destination, so
                    // the previous archive is deleted first. If the move then throws, the catch
                    // below turns it into a bad result.
                    if (outputFile.Exists)
                        outputFile.Delete();
                    File.Move(_tmpOutputFile, outputFile.FullName);
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error(ex.InnerException != null ? ex.InnerException.Message : ex.Message);

                _isOperationFailed = true;
            }

            if (_isOperationFailed)
            {
                var _errorMessage = $"Unable to save file '{outputFile.FullName}'";
                ApplicationContext.Logger.Error(_errorMessage);
                _res = OperationResult.GetBadOperationResult(_errorMessage);
            }

            return _res;
        }

        /// <summary>
        /// Moves the project out of the way. Everything in directoryToCopy is copied into
        /// savedDirectory, then the source is emptied and recreated as an empty folder. Finally
        /// every top-level ControlUnit* folder in the temporary project folder is removed. Because
        /// copying comes first, an exception during the copy leaves the source files in place;
        /// exceptions are not caught here and reach FromProject's caller.
        /// </summary>
        private void SaveOriginalFiles(string directoryToCopy, string savedDirectory)
        {
            Directory.CreateDirectory(savedDirectory);
            
            global::MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools.FileTools.Copy(directoryToCopy, savedDirectory, true);

            foreach (var file in Directory.EnumerateFiles(directoryToCopy, "*", SearchOption.AllDirectories))
            {
                File.Delete(file);
            }

            Directory.Delete(directoryToCopy, true);
            // Recreating the folder keeps the project folder path valid for the events and the zip
            // step that use it later.
            Directory.CreateDirectory(directoryToCopy);
            
            // Only direct children of TmpProjectFolder whose names start with ControlUnit are
            // removed. The V1 copy sits under the same folder but does not match this pattern.
            foreach (var controlUnitDirectory in Directory.EnumerateDirectories(ApplicationContext.Environment.TmpProjectFolder, "ControlUnit*", SearchOption.TopDirectoryOnly))
            {
                Directory.Delete(controlUnitDirectory, true);
            }
        }

        /// <summary>
        /// File entry point. It checks the archive and the base project folder, unzips the archive
        /// into the project folder, then delegates to the directory overload with this archive as
        /// the input file. Without newFileEventArgs, the converted project is therefore zipped back
        /// over the archive it came from.
        /// </summary>
        public IOperationResult FromProject(IFileEventArgs fileEventArgs, IFileEventArgs newFileEventArgs = null)
        {
            #region Checking file

            if (fileEventArgs == null || fileEventArgs.File == null)
                return OperationResult.GetBadOperationResult("File argument cannot be processed");

            if (!fileEventArgs.File.Exists)
                return OperationResult.GetBadOperationResult($"File {fileEventArgs.File.FullName} does not exists");

            #endregion

            #region Checking environment

            // Path.Combine with a single argument returns that path unchanged, so this is simply
            // the base project folder.
            var _tmpProjectDirectory = new DirectoryInfo(Path.Combine(ApplicationContext.Environment.ProjectBaseFolder));

            if (!_tmpProjectDirectory.Exists)
                return OperationResult.GetBadOperationResult($"Directory {fileEventArgs.File.FullName} does not exists");

            #endregion

            var _result = ExtractProject(fileEventArgs);

            if (!_result.IsOperationSuccessful)
                return _result;

            return FromProject(new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder), fileEventArgs, newFileEventArgs);
        }

        /// <summary>
        /// Clears the project folder by deleting it recursively and creating it again, then unzips
        /// the archive into it. A false return from the unzip is turned into an exception so both
        /// failure kinds share one catch, which logs and returns a bad result with the exception
        /// message. Expects a non-null file argument whose File is set.
        /// </summary>
        public IOperationResult ExtractProject(IFileEventArgs fileEventArgs)
        {
            // Decompressing project file
            try
            {
                var _tmpProjectDirectory = new DirectoryInfo(ApplicationContext.Environment.ProjectFolder);

                if (_tmpProjectDirectory.Exists)
                    _tmpProjectDirectory.Delete(true);
                _tmpProjectDirectory.Create();

                if (!ZipTool.Unzip(fileEventArgs.File.FullName, _tmpProjectDirectory.FullName, true))
                    throw new Exception("Cannot unzip project file");
            }
            catch (Exception ex)
            {
                var _errorMessage = $"Unable to load the plant '{fileEventArgs.File.FullName}' - Error while decompressing ({ex.Message})";
                ApplicationContext.Logger.Error(_errorMessage);

                return OperationResult.GetBadOperationResult(_errorMessage);
            }

            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Converts one profile file when its version is older, then loads that file through the
        /// profile manager in every case. Each V1 sub-profile becomes one main package for its
        /// first device, with every other package of the sub-profile nested beneath it. A missing
        /// catalog fails the whole profile, while unresolved sub-profiles or references are skipped
        /// and logged.
        /// </summary>
        public IOperationResult FromProfile(IFileEventArgs fileEventArgs)
        {
            #region Checking file

            if (fileEventArgs == null || fileEventArgs.File == null)
                return OperationResult.GetBadOperationResult("File argument cannot be processed");

            if (!fileEventArgs.File.Exists)
                return OperationResult.GetBadOperationResult($"File {fileEventArgs.File.FullName} does not exists");

            #endregion
            // version analyzer

            if (IsConvertionRequired(fileEventArgs.File.FullName, CURRENT_PROFILE_VERSION, "Profile"))
            {
                ApplicationContext.Logger.Information($"File {fileEventArgs.File.FullName} needs to be converted");

                #region Converting old file into new version
                
                V2.Profile.Profile _profile;
                ICatalog _v2Catalog;

                var _oldProfile = V1.Utilities.BaseClasses.SerializeHelper<V1.Profile.Profile>.Load(fileEventArgs.File.FullName);
                // A profile that cannot be deserialized fails before anything is saved or loaded.
                if (_oldProfile == null)
                    return OperationResult.GetBadOperationResult($"Cannot open profile {fileEventArgs.File.FullName}");

                // One legacy catalog name is rewritten before use, so the new profile and the
                // catalog lookup below both see the current name.
                if (_oldProfile.CatalogName == "PM5000")
                    _oldProfile.CatalogName = "PowerMeter";
                
                // The profile name comes from the file name without its extension, so Pumps.xml
                // becomes Pumps. The catalog family is the name of the V1 catalog type enum value.
                _profile = new V2.Profile.Profile
                {
                    Version       = CURRENT_PROFILE_VERSION,
                    Name          = Path.GetFileNameWithoutExtension(fileEventArgs.File.Name),
                    CatalogFamily = _oldProfile.CatalogType.ToString(),
                    CatalogName   = _oldProfile.CatalogName
                };

                // The catalog is needed to resolve every reference. Without it the profile is
                // aborted with a bad result and nothing is saved.
                _v2Catalog = V2.Catalog.CatalogManager.Instance.GetCatalog(_oldProfile.CatalogName);
                if (_v2Catalog == null)
                    return OperationResult.GetBadOperationResult($"Cannot find catalog {_oldProfile.CatalogName} for profile {fileEventArgs.File.FullName}");

                foreach (var _oldProfilePackage in _oldProfile.SubProfiles)
                {
                    V1.Interface.Product.IProductPackage _mainDevicePackage;

                    // The main package is the first package whose reference resolves to a V1
                    // Device in the old catalog. Non-device packages listed before it are still
                    // kept, as children, by the loop below.
                    _mainDevicePackage = _oldProfilePackage.Object.Packages.FirstOrDefault(p => {
                                                                                                var firstDevice =
                                                                                                    CatalogHelper.GetProductFromReference<V1.Product.Device
                                                                                                        >(p
                                                                                                           .Reference,
                                                                                                          _oldProfile
                                                                                                             .CatalogName);
                                                                                                return firstDevice != null;
                                                                                            });
                    
                    // A sub-profile without any device cannot be converted. A user-log
                    // notification gives its zero-based index in SubProfiles, and the next
                    // sub-profile is tried.
                    if (_mainDevicePackage == null)
                    {
                        var logEvent = new Event(EventType.Notification, null)
                        {
                            Message = $"Cannot convert part of profile {fileEventArgs.File.FullName} (subProfile {_oldProfile.SubProfiles.IndexOf(_oldProfilePackage)})",
                            Family = "UserLog",
                            ModuleName = CURRENT_NAMESPACE,
                            Duration = Event.InfiniteDuration
                        };

                        ApplicationContext.EventManager.Raise(logEvent);
                        continue;
                    }
                    
                    // The main reference must also exist in the V2 catalog. If it does not, the
                    // whole sub-profile, children included, is skipped.
                    var _mainProduct = _v2Catalog.GetProductFromReference<IProduct>(_mainDevicePackage.Reference);
                    if (_mainProduct == null)
                    {
                        ApplicationContext.Logger.Error($"Cannot find product {_mainDevicePackage.Reference} in catalog {_oldProfile.CatalogName}");
                        continue;
                    }
                    // A stored quantity of zero becomes one, so 0 gives 1 and 4 stays 4. Family is
                    // the runtime type name of the resolved V2 product.
                    var _mainPackage = new ItemPackage
                    {
                        Item        = _mainProduct,
                        Reference   = _mainDevicePackage.Reference,
                        Quantity    = _mainDevicePackage.Quantity == 0 ? 1 : _mainDevicePackage.Quantity,
                        CatalogName = _oldProfile.CatalogName,
                        CatalogFamily = _v2Catalog.Family,
                        Family      = _mainProduct.GetType().Name
                    };

                    _profile.AddPackage(_mainPackage);

                    foreach (var _devicePackage in _oldProfilePackage.Object.Packages)
                    {
                        // Reference comparison skips exactly the package chosen as main, so it is
                        // not nested under itself. Another package with the same reference is
                        // still added.
                        if (_devicePackage == _mainDevicePackage)
                            continue;

                        // Child references missing from the V2 catalog are logged and dropped one
                        // by one without affecting the main package.
                        var _product = _v2Catalog.GetProductFromReference<IProduct>(_devicePackage.Reference);
                        if (_product == null)
                        {
                            ApplicationContext.Logger.Error($"Cannot find product {_devicePackage.Reference} in catalog {_oldProfile.CatalogName}");
                            continue;
                        }
                        var _package = new ItemPackage
                        {
                            Item        = _product,
                            Reference   = _devicePackage.Reference,
                            Quantity    = _devicePackage.Quantity == 0 ? 1 : _devicePackage.Quantity,
                            CatalogName = _oldProfile.CatalogName,
                            CatalogFamily = _v2Catalog.Family,
                            Family      = _product.GetType().Name
                        };

                        _mainPackage.AddPackage(_package);
                    }
                }

                // Only converted profiles are saved. The load below runs for every profile that
                // passed the file checks.
                ProfileManager.Instance.Save(_profile);

                #endregion

            }
            
            // Loads from the original file path whether or not a conversion happened, so an
            // already current profile is loaded as it is.
            ProfileManager.Instance.Load(fileEventArgs.File.FullName);

            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult FromPlant(IFileEventArgs fileEventArgs)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult FromControlUnit(IFileEventArgs fileEventArgs)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult FromAutomaticConfiguration(IFileEventArgs fileEventArgs)
        {
            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult FromConfigurationEdition(IFileEventArgs fileEventArgs)
        {
            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Copies the project information XML from the given folder into the project folder. On
        /// success it raises a Load action for the project folder to the converter module. When
        /// called from FromProject, the directory argument is the V1 copy.
        /// </summary>
        public IOperationResult FromProjectInformation(IDirectoryEventArgs directoryEventArgs)
        {
            #region Checking directory

            if (directoryEventArgs == null || directoryEventArgs.Directory == null)
                return OperationResult.GetBadOperationResult("Directory argument cannot be processed");

            if (!directoryEventArgs.Directory.Exists)
                return OperationResult.GetBadOperationResult($"Directory {directoryEventArgs.Directory.FullName} does not exists");

            #endregion

            // File.Copy without the overwrite flag throws if the destination already exists. It
            // also throws if the source file is missing; both cases give a bad result.
            try
            {
                File.Copy(Path.Combine(directoryEventArgs.Directory.FullName, Constants.ProjectInformation_XML_FILE),
                          Path.Combine(ApplicationContext.Environment.ProjectFolder, Constants.ProjectInformation_XML_FILE));
            }
            catch (Exception ex)
            {
                return OperationResult.GetBadOperationResult(ex.Message);
            }
            
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Load",
                                                            new DirectoryEventArgs(ApplicationContext.Environment.ProjectFolder),
                                                            Constants.Converter_MODULE_NAME));
            
            return OperationResult.GetGoodOperationResult();
        }
        /// <summary>
        /// Caches the project information carried by a ModelUpdated notification. Events whose
        /// arguments are not ModelEventArgs, or that hold no IProjectInformation model, are
        /// ignored. The #define DEBUG at the top keeps this Debug.Assert call active in every build
        /// of this file.
        /// </summary>
        private void OnProjectInformationUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);
            var modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            if (modelEventArgs == null)
                return;
            var dataModel = modelEventArgs.GetDataModel<IProjectInformation>();
            if (dataModel == null)
                return;
            this.ProjectInformation = dataModel;
        }
        /// <summary>
        /// Rebuilds the bill of material as an Item tree. BOM.xml is required and extendedBOM.xml
        /// is read when present. Both feed the same root and group dictionary, so an area named in
        /// both files becomes a single node. The tree's changed elements are then announced in a
        /// ModelUpdated notification from the converter module. A missing BOM.xml gives a bad
        /// result and no notification.
        /// </summary>
        public IOperationResult FromBillOfMaterial(IDirectoryEventArgs directoryEventArgs)
        {
            #region Checking directory

            if (directoryEventArgs == null || directoryEventArgs.Directory == null)
                return OperationResult.GetBadOperationResult("Directory argument cannot be processed");

            if (!directoryEventArgs.Directory.Exists)
                return OperationResult.GetBadOperationResult($"Directory {directoryEventArgs.Directory.FullName} does not exists");

            #endregion
            string fileName = Path.Combine(directoryEventArgs.Directory.FullName, "BOM.xml");
            if(!File.Exists(fileName))
                return OperationResult.GetBadOperationResult($"No bill of material to convert");
            
            var _oldItemLoader = new global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.BOMModel();
            global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Materials oldMaterials = new global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Materials();
            var _result = _oldItemLoader.LoadBOMXmlFile(fileName, ref oldMaterials);
            IDictionary<string, Item>  areaNameDico = new Dictionary<string, Item>();
            // The root item holds one child per group name. Group and subgroup nodes are found
            // again by name through areaNameDico.
            Item root = new Item(); 

            var bomData = new V2.BillOfMaterial.BOMDataModel();
            if (oldMaterials != null && oldMaterials.Items != null)
            {
                AddItems(oldMaterials.Items.Cast<global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Item>(), areaNameDico, root);
            }

            string fileNameExtended = Path.Combine(directoryEventArgs.Directory.FullName, "extendedBOM.xml");
            if (File.Exists(fileNameExtended))
            {
                global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Materials oldMaterialsExtended = new global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Materials();
                var _result2 = _oldItemLoader.LoadBOMXmlFile(fileNameExtended, ref oldMaterialsExtended);
                if (oldMaterialsExtended != null && oldMaterialsExtended.Items != null)
                {
                    AddItems(oldMaterialsExtended.Items.Cast<global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Item>(), areaNameDico, root);
                }
            }

            // The notification carries root.ChangedElements rather than the root itself.
            var modelEventArgs = new ItemListChangedEventArgs(root.ChangedElements);
            ApplicationContext.EventManager.Raise( new Event {
                Type = EventType.Notification,
                Family = "ModelUpdated",
                EventArgs  = modelEventArgs,
                ModuleName = Constants.Converter_MODULE_NAME,
            });
        
            return OperationResult.GetGoodOperationResult();
        }
        /// <summary>
        /// Same pattern as OnProjectInformationUpdated, but it caches an IItem model as
        /// BillOfMaterial.
        /// </summary>
        private void OnBillOfMaterialUpdated(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);
            var modelEventArgs = theEvent.EventArgs as ModelEventArgs;
            if (modelEventArgs == null)
                return;
            var dataModel = modelEventArgs.GetDataModel<IItem>();
            if (dataModel == null)
                return;
            this.BillOfMaterial = dataModel;
        }
        /// <summary>
        /// Builds a generic model for the file with the expected root element and target version,
        /// then loads it. The answer is true only when the load succeeds and the model flags a
        /// conversion, so a missing or unreadable file counts as needing no conversion.
        /// </summary>
        private bool IsConvertionRequired(string filePath, string currentVersion, string rootElement = null)
        {
            var _dataModel = new DefaultModelBase(filePath, rootElement)
            {
                CurrentVersion = currentVersion
            };

            var _loadResult = _dataModel.Load();

            return _loadResult.IsOperationSuccessful && _dataModel.ConvertionRequired;
        }

        /// <summary>
        /// Attaches each old item under its group node, creating nodes on first sight. Trace:
        /// (GroupName A, no subgroup, R1) creates A under the root and adds R1 to A. Then (A, A1,
        /// R2) creates A1 under A and adds R2 there. An item with no GroupName is built but
        /// attached nowhere. Group and subgroup names share one dictionary, so a subgroup named
        /// like an existing group reuses that group's node.
        /// </summary>
        private void AddItems(IEnumerable<global::MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial.Item> itemList, IDictionary<string, Item> areaNameDico, Item rootItem)
        {
            foreach (var oldItem in itemList)
            {
                if (oldItem.GroupName != null && !areaNameDico.ContainsKey(oldItem.GroupName))
                {
                    areaNameDico[oldItem.GroupName] = new Item() {Location = oldItem.GroupName};
                        rootItem.AddItem(areaNameDico[oldItem.GroupName], true);
                }

                if (oldItem.GroupName != null && oldItem.SubGroupName != null && !areaNameDico.ContainsKey(oldItem.SubGroupName))
                {
                        areaNameDico[oldItem.SubGroupName] = new Item() {Location = oldItem.SubGroupName};
                        areaNameDico[oldItem.GroupName].AddItem(areaNameDico[oldItem.SubGroupName], true);
                }
                
                // Old Ref and Quantity are copied as they are. The leaf gets no Location of its
                // own; its place comes from the node it is added to.
                var itemToadd = new Item {Reference = oldItem.Ref, Quantity = oldItem.Quantity};
                if (oldItem.GroupName != null)
                    areaNameDico[
                            string.IsNullOrEmpty(oldItem.SubGroupName) ? oldItem.GroupName : oldItem.SubGroupName]
                        .AddItem(itemToadd, true);
            }
        }

        #region AutomaticConfigurationConverter

        /// <summary>
        /// Copies one V1 field value into the V2 field chosen for it. It dispatches on the V2
        /// field's runtime interface and casts the old field to the matching V1 shape, so a
        /// mismatched pair throws an invalid cast. Segment list fields recurse once per old
        /// segment. Branch order matters: a field that matches an earlier branch of a chain never
        /// reaches a later one.
        /// </summary>
        private void ConvertFieldModelToFlatGenerationScript(V2.Interface.AutoConfiguration.Area.IAreaConfiguration area,
                                                             V2.Interface.AutoConfiguration.Category.ICategoryConfiguration category,
                                                             ref IFieldConfigurationModel field,
                                                             V1.Interface.Product.IScopedObject oldField)
        {
            // The generation profile field is recognised by its association name before any type
            // test, and this branch ends the method. An old true selects the Automatic entry of
            // the filtered list and false selects the Manual entry. The value becomes null when
            // that entry is absent.
            if (field.Association.Field == "AutomaticGenerationProfile")
            {
                var _oldField = (V1.Interface.AutoConfiguration.Field.IBooleanField) oldField;
                var _newField = (IStringSelectionField) field;

                _newField.Value = _newField.FilteredList.FirstOrDefault(v => _oldField.Value ? v == "Automatic" : v == "Manual");
                return;
            }

            // There is no return here, so an automatic segment field that is also a segment field
            // goes on to receive per-product counts below.
            if (field is IAutomaticSegmentField)
            {
                var _oldField = (IProductCountListPerSegment) oldField;
                var _newField = (IAutomaticSegmentField) field;

                _newField.GlobalQuantity = _oldField.GlobalChannelCount;
                _newField.ModuleKind     = _oldField.GlobalModuleKind;
            }

            // Counts are matched by product reference: an old count for reference R sets the
            // quantity of the new package with reference R. Counts whose reference the new field
            // does not offer are dropped, and new packages without an old count keep their
            // quantity.
            if (field is ISegmentField<IChannelPackage> || field is ISegmentField<IProductPackage>)
            {
                var _oldField = (IProductCountListPerSegment) oldField;
                var _newField = field as ISegmentField<IChannelPackage>;
                var _newProductField = field as ISegmentField<IProductPackage>;

                foreach (var _productCount in _oldField.ChannelCounts)
                {
                    if (_newField != null)
                    {
                        IPackageField<IChannelPackage> _targetProduct = _newField.Value.FirstOrDefault(p => p.Value.Reference == _productCount.ProductReference);

                        if (_targetProduct != null)
                            _targetProduct.Value.Quantity = _productCount.Count;
                    }
                    else
                    {
                        IPackageField<IProductPackage> _targetProductPackage = _newProductField.Value.FirstOrDefault(p => p.Value.Reference == _productCount.ProductReference);

                        if (_targetProductPackage != null)
                            _targetProductPackage.Value.Quantity = _productCount.Count;
                    }
                }
            }
            else if (field is ICanOpenChannelPackageSegmentListField
                     || field is IAutomaticChannelPackageSegmentListField
                     || field is IChannelPackageSegmentListField)
            {
                var _oldField = (V1.Interface.AutoConfiguration.Field.IProductCountListPerSegmentField) oldField;
                var _newAutomaticListField = field as IAutomaticChannelPackageSegmentListField;
                var _newChannelListField = field as IChannelPackageSegmentListField;

                foreach (var _oldSegment in _oldField.Segments)
                {
                    IFieldConfigurationModel _newSegment = null;
                    
                    if (field is IAutomaticChannelPackageSegmentListField)
                    {
                        // When the new list starts empty, each old segment appends one new segment
                        // and is converted into it. Three old segments therefore produce three new
                        // ones in the same order.
                        if (_newAutomaticListField.Value.Count() != _oldField.Segments.Count())
                            _newAutomaticListField.AddNewSegment();
                        _newSegment =  _newAutomaticListField.Value.Last();
                    }
                    else
                    {
                        if (_newChannelListField.Value.Count() != _oldField.Segments.Count())
                            _newChannelListField.AddNewSegment();
                        _newSegment =  _newChannelListField.Value.Last();
                    }
                    
                    ConvertFieldModelToFlatGenerationScript(area, category, ref _newSegment, _oldSegment);
                }
            }
            else if (field is IProductPackageSegmentListField)
            {
                var _oldField = (V1.Interface.AutoConfiguration.Field.IProductCountListPerSegmentField) oldField;
                var _newField = (IProductPackageSegmentListField) field;

                foreach (var _oldSegment in _oldField.Segments)
                {
                    if (_newField.Value.Count() != _oldField.Segments.Count())
                        _newField.AddNewSegment();
                    IFieldConfigurationModel _newSegment =  _newField.Value.Last();
                    ConvertFieldModelToFlatGenerationScript(area, category, ref _newSegment, _oldSegment);
                }
            }
            else
            {
                // This test is separate from the chain below. A field can take a selected product
                // here and then still be handled by one of the following branches.
                if (field is IProductSelectionSegmentField)
                {
                    var castedOldField = (ProductSelectionSegmentDataModel) oldField;

                    var _targetSegment = (IProductSelectionSegmentField) field;

                    // The old product reference is looked up in the filtered list. Without a
                    // match, the selection is left as it was.
                    var _selectedSegment =
                        _targetSegment.FilteredList.FirstOrDefault(p => p.Value.Reference == castedOldField.ProductReference);
                    if (_selectedSegment != null)
                        _targetSegment.SelectedProduct = _selectedSegment.Value.Object;
                }

                if (field is ICableSegmentListField)
                {
                    var _oldField = (V1.Interface.AutoConfiguration.Field.IInterSegmentProductSelectionField) oldField;

                    var _newField = (ICableSegmentListField) field;

                    foreach (var _oldSegment in _oldField.Segments)
                    {
                        if (_newField.Value.Count() != _oldField.Segments.Count())
                            _newField.AddNewSegment();
                        IFieldConfigurationModel _newSegment = _newField.Value.Last();
                        ConvertFieldModelToFlatGenerationScript(area, category, ref _newSegment, _oldSegment);
                    }
                }
                else if (field is IProductPackageSelectionField)
                {
                    var castedOldField = (ProductFieldDataModel) oldField;

                    var _targetProduct = (IProductPackageSelectionField) field;

                    // As for segments, the selection keeps its current product when the old
                    // reference is not in the filtered list.
                    var _selectedProduct =
                        _targetProduct.FilteredList.FirstOrDefault(p => p.Value.Reference ==
                                                                        castedOldField.ProductReference);
                    if (_selectedProduct != null)
                        _targetProduct.SelectedProduct = _selectedProduct.Value.Object;
                }
                else if (field is IProductSelectorField)
                {
                    
                }
                else if (field is IChannelPackageListField || field is IProductPackageListField)
                {
                    var _oldField = (V1.Interface.AutoConfiguration.Field.IProductCountListField) oldField;
                    // The flag decides once which list interface receives the counts. Matching
                    // works by reference, as for segment fields.
                    var _isChannelPackageField = field is IChannelPackageListField;

                    foreach (var _productCount in _oldField.ChannelCounts)
                    {
                        IPackageField<IChannelPackage> _targetChannelProduct = null;
                        IPackageField<IProductPackage> _targetProductPackage = null;

                        if (_isChannelPackageField)
                        {
                            var _List = (IChannelPackageListField) field;
                            _targetChannelProduct = _List.Value.FirstOrDefault(p => p.Value.Reference == _productCount.ProductReference);

                            if(_targetChannelProduct != null)
                                _targetChannelProduct.Value.Quantity = _productCount.Count;
                        }
                        else
                        {
                            var _listProductPackage = (IProductPackageListField) field;
                            _targetProductPackage = _listProductPackage.Value.FirstOrDefault(p => p.Value.Reference == _productCount.ProductReference);

                            if(_targetProductPackage != null)
                                _targetProductPackage.Value.Quantity = _productCount.Count;
                        }
                    }
                }
                else if (field is IBooleanField)
                {
                    // Booleans, strings and integers are copied directly from the V1 field of the
                    // same kind.
                    var castedOldField = (V1.Interface.AutoConfiguration.Field.IBooleanField) oldField;

                    var castedNewField = (IBooleanField) field;
                    castedNewField.Value = castedOldField.Value;
                }
                else if (field is IStringField)
                {
                    var _oldField = (V1.Interface.AutoConfiguration.Field.IStringField) oldField;

                    var _newField = (IStringField) field;
                    _newField.Value = _oldField.Value;
                }
                else if (field is IStringSelectionField)
                {
                }
                else if( field is IIntegerField)
                {
                    var oldIntegerField = (V1.Interface.AutoConfiguration.Field.IIntegerField)oldField;
                    
                    var newIntegerField = (IIntegerField)field;

                    newIntegerField.Value = oldIntegerField.Value;
                }
            }
        }

        /// <summary>
        /// Rebuilds a control unit's automatic configuration in the V2 catalog's shape. A first
        /// pass creates one V2 area per recognised old area and records the pairing. Dependent
        /// fields are refreshed once all areas exist, and then the CPU selection is set. A second
        /// pass copies category groups, categories and fields by name, with fallback names for keys
        /// that differ.
        /// </summary>
        private V2.Interface.AutoConfiguration.IControlUnitConfiguration ConvertOldAutomaticConfiguration(IControlUnitConfiguration
                                                                                         oldControlUnitConfiguration)
        {
            var _v2Catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            // Remote and distributed areas are numbered from 1 in the order they are met. For old
            // areas Local, Remote, Distributed, Remote, the three non-local areas get Ids 1, 2 and
            // 3.
            var _areaNb = 1;
            var _v2ControlUnitConfiguration = new ControlUnitConfigurationModel(true)
            {
                CPUReference     = oldControlUnitConfiguration.CPUReference,
                RequiresGeneration = oldControlUnitConfiguration.RequiresGeneration
            };
            // Pairs each old area object with its new area. The second pass uses it to find where
            // values go.
            var _areaMap = new Dictionary<object, V2.Interface.AutoConfiguration.Area.IAreaConfiguration>();

            foreach (var _oldArea in oldControlUnitConfiguration.Areas)
            {
                #region ControlUnitAreaConfiguration

                V2.Interface.AutoConfiguration.Area.IAreaConfiguration _v2Area = null;
                // Only local, remote and distributed old areas are recognised. Any other kind
                // leaves the area null, so it is neither created nor mapped and its values are not
                // converted.
                switch (_oldArea)
                {
                    case ILocalAreaConfiguration l:
                        _v2Area = _v2ControlUnitConfiguration.GetLocalArea();
                        
                        _v2Catalog.FillAreaFromFullFieldAssociationList(_v2Area, _v2ControlUnitConfiguration);
                        
                        var _oldLocalAreaConfiguration = (ILocalAreaConfiguration)_oldArea;
                        break;

                    case IRemoteAreaConfiguration _:
                        _v2Area = _v2Catalog.CreateArea("Remote", _v2ControlUnitConfiguration);

                        var _oldRemoteAreaConfiguration = (IRemoteAreaConfiguration) _oldArea;
                        break;

                    case IDistributedAreaConfiguration _:
                        _v2Area = _v2Catalog.CreateArea("Distributed", _v2ControlUnitConfiguration);

                        var _oldDistributedAreaConfiguration = (IDistributedAreaConfiguration) _oldArea;
                        break;
                }

                #region Cast of external areas

                if (_v2Area == null)
                    continue;

                _areaMap[_oldArea] = _v2Area;

                // The local area came from GetLocalArea and was filled in the switch. It therefore
                // takes no Id and no AddArea call here.
                if (_oldArea is ILocalAreaConfiguration)
                    continue;

                _v2Area.Id = _areaNb++;
                _v2Catalog
                  .FillAreaFromFullFieldAssociationList(_v2Area,
                                                       _v2ControlUnitConfiguration);
                _v2ControlUnitConfiguration.AddArea(_v2Area);

                #endregion

                #endregion
            }

            // Runs only after every area has been added, so each call sees the full area list of
            // the configuration.
            foreach (var _v2Area in _v2ControlUnitConfiguration.Areas)
                _v2Catalog.UpdateAreaDependentFields(_v2Area, _v2ControlUnitConfiguration, true);

            var indexList    = oldControlUnitConfiguration.Areas.ToList();
            var areas        = _v2ControlUnitConfiguration.Areas.ToList();
            
            // The CPU choice is set from the old CPU reference on the local area's CpuSelection
            // category. The value becomes null when the filtered list has no package with that
            // reference.
            var cpuField = (IProductPackageSelectionField) _v2ControlUnitConfiguration.GetLocalArea().GetCategory("CpuSelection").GetField("CPU");
            cpuField.Value = cpuField.FilteredList.FirstOrDefault(p => p.Value.Reference == oldControlUnitConfiguration.CPUReference);
                    
            foreach (var _oldArea in oldControlUnitConfiguration.Areas)
            {
                // Each old area is paired with the new area that was built from it.
                if (!_areaMap.TryGetValue(_oldArea, out var _v2Area))
                    continue;

                #region Fullfils Area Information (that are the same)

                // Category groups, categories and fields are matched by exact name first, and
                // SingleOrDefault throws if two candidates share a name. A missing group is
                // logged. Missing categories and fields without any fallback are skipped silently.
                foreach (var categoryGroup in _oldArea.CategoryGroups)
                {
                    var _v2CategoryGroup = _v2Area.CategoryGroups.SingleOrDefault(item => item.Name == categoryGroup.Key);
                    if (_v2CategoryGroup == null)
                    {
                        ApplicationContext.Logger.Error($"Cannot convert category group '{categoryGroup.Key}' in area '{_oldArea.Name}'");
                        continue;
                    }
                    
                    foreach (var category in categoryGroup.Categories)
                    {
                        var _v2Category = _v2CategoryGroup.Categories.SingleOrDefault(item => item.Name == category.Key);
                        if (_v2Category == null)
                        {
                            // Fallback category names for V1 keys that have no same-named V2
                            // category. An unmatched key leaves the category null, and the
                            // category is skipped.
                            switch (category.Key)
                            {
                                case CATEGORY_KEY_AREA_NAME:
                                    _v2Category = _v2CategoryGroup.Categories.SingleOrDefault(item => item.Name == "Name");
                                    break;
                                case CATEGORY_KEY_AREA_COMMENT:
                                    _v2Category = _v2CategoryGroup.Categories.SingleOrDefault(item => item.Name == "Comment");
                                    break;
                                case CATEGORY_KEY_CABLE_LENGTH:
                                    _v2Category = _v2CategoryGroup.Categories.SingleOrDefault(item => item.Name == "Wiring");
                                    break;
                            }

                            if (_v2Category == null)
                            {
                                continue;
                            }
                        }

                        foreach (var field in category.Fields)
                        {
                            // Fields are found by the Field name of their association key. A null
                            // result sends the key through the fallback switch.
                            var _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == field.Key).Value;
                            
                            if (_v2Field == null)
                            {
                                // Container keys try several V2 fields in order and take the first
                                // present. For example, a category holding both a channel count
                                // list and a module count list converts into the channel count
                                // list.
                                switch (field.Key)
                                {
                                    case FIELD_KEY_AREA_NAME:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "Name").Value;
                                        break;
                                    case FIELD_KEY_AREA_COMMENT:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "Comment").Value;
                                        break;
                                    case FIELD_KEY_MAIN_RACK_SELECTION:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "MainRack").Value;
                                        break;
                                    case FIELD_KEY_EXTENDED_RACK_SELECTION:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "ExtendedRack").Value;
                                        break;
                                    case FIELD_KEY_NETWORK_INTERFACE_CONFIGURATION:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "NetworkInterfaceType").Value;
                                        break;
                                    case FIELD_KEY_MODULE_CONTAINER:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "ChannelCountList").Value;
                                        if (_v2Field == null)
                                            _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "ModuleCountList").Value;
                                        break;
                                    case FIELD_KEY_SEGMENT_CONTAINER:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "AutomaticChannelPackageSegmentList").Value;
                                        if (_v2Field == null)
                                            _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "ChannelPackageSegmentList").Value;
                                        if (_v2Field == null)
                                            _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "ModuleCountListPerSegment").Value;
                                        if (_v2Field == null)
                                            _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "CableLengthPerSegment").Value;
                                        if (_v2Field == null)
                                            _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "CanOpenChannelPackageSegmentList").Value;
                                        break;
                                    case FIELD_KEY_IS_AUTOMATIC_SELECTION_ENABLED:
                                        _v2Field = _v2Category.Fields.SingleOrDefault(item => item.Key.Field == "AutomaticGenerationProfile").Value;
                                        break;
                                }
                            }

                            if (_v2Field == null)
                            {
                                continue;
                            }
                            
                            #region Converting field by field

                            ConvertFieldModelToFlatGenerationScript(_v2Area, _v2Category, ref _v2Field, field);

                            #endregion
                        }
                    }
                }

                #endregion
            }

            return _v2ControlUnitConfiguration;
        }

        #endregion

        #region ControlUnitConverter

        /// <summary>
        /// Rebuilds a drop area's drops, racks and modules from the old area, replacing DropList
        /// with a new list. Each drop takes the Id and Name of the area, and racks always get
        /// quantity 1. Modules keep their references and quantities, and their accessories and
        /// devices are copied as new packages.
        /// </summary>
        private void ConvertOldDropArea(V1.Interface.Plant.IDropArea oldArea, IDropArea newArea)
        {
            newArea.DropList = new List<IDrop>();
            
            foreach (var _oldDrop in oldArea.DropList)
            {
                var _newDrop = new Drop ()
                {
                    Id       = oldArea.Id,
                    AreaName = oldArea.Name
                };
                newArea.DropList.Add(_newDrop);

                foreach (var _oldRack in _oldDrop.RackList)
                {
                    var _newRack = new V2.ControlUnit.RackPackage
                    {
                        Id = _oldRack.Id,
                        Reference = _oldRack.Reference,
                        Quantity = 1
                    };
                    _newDrop.RackList.Add(_newRack);

                    foreach (var _oldModule in _oldRack.ModulePackageList)
                    {
                        var _newModule = new ModulePackageDataModel
                        {
                            Reference = _oldModule.Reference,
                            Quantity = _oldModule.Quantity
                        };

                        foreach (var _oldAccessory in _oldModule.AssociatedAccessoryList.Select(accessoryPackage => new AccessoryPackageDataModel { Reference = accessoryPackage.Reference, Quantity = accessoryPackage.Quantity }))
                        {
                            _newModule.AssociatedAccessoryList.Add(_oldAccessory);
                        }

                        foreach (var _oldDevice in _oldModule.AssociatedDeviceList.Select(devicePackage => new ProductPackage { Reference = devicePackage.Reference, Quantity = devicePackage.Quantity }))
                        {
                            _newModule.AssociatedDeviceList.Add(_oldDevice);
                        }

                        _newRack.ModulePackageList.Add(_newModule);
                    }

                    // Slot links are rebuilt by position: a slot pointing at the old rack's third
                    // module is pointed at the new rack's third module. This lines up because
                    // modules were appended in the old order. Slots without a module are skipped.
                    foreach (var _oldSlot in _oldRack.SlotList)
                    {
                        var _oldAssociatedModule = _oldSlot.AssociatedModule;
                        var _index = _oldRack.ModulePackageList.IndexOf(_oldAssociatedModule);
                        if (_oldAssociatedModule == null)
                            continue;

                        _newRack.SlotList[_index].AssociatedModule = _newRack.ModulePackageList[_index];
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the first island of the old area; with no island, the new area keeps an empty
        /// island list. Segments keep Id, Length and auxiliary supply number. Modules, accessories
        /// and devices are copied with reference, quantity and type.
        /// </summary>
        private void ConvertOldDistributedArea(V1.Interface.Plant.IDistributedArea oldArea, IDistributedArea newArea)
        {
            newArea.IslandList = new List<IIsland>();

            var _oldIsland = oldArea.IslandList.FirstOrDefault();
            if (_oldIsland == null)
                return;
            var _newIsland = new V1.ControlUnit.IslandDataModel
            {
                Id                  = _oldIsland.Id, 
                AreaName            = _oldIsland.AreaName, 
                Length              = _oldIsland.Length,
                NbModulesConfigured = _oldIsland.NbModulesConfigured
            };

            foreach (var _oldSegment in _oldIsland.SegmentList)
            {
                var _newSegment = new V1.ControlUnit.SegmentDataModel
                {
                    Id                  = _oldSegment.Id,
                    Length              = _oldSegment.Length,
                    AuxPowerSupplyNumber = _oldSegment.AuxPowerSupplyNumber
                };

                foreach (var _oldModule in _oldSegment.ModulePackageList)
                {
                    var _newModule = new V1.ControlUnit.ModulePackageDataModel
                    {
                        Reference = _oldModule.Reference,
                        Quantity  = _oldModule.Quantity,
                        Type      = _oldModule.Type
                     
                    };

                    foreach (var _oldAccessory in _oldModule.AssociatedAccessoryList.Select(accessoryPackage => new V1.ControlUnit.AccessoryPackageDataModel { Reference = accessoryPackage.Reference, Quantity = accessoryPackage.Quantity, Type = accessoryPackage.Type }))
                    {
                        _newModule.AssociatedAccessoryList.Add(_oldAccessory);
                    }

                    foreach (var _oldDevice in _oldModule.AssociatedDeviceList.Select(productPackage => new V1.Product.ProductPackage { Reference = productPackage.Reference, Quantity = productPackage.Quantity, Type = productPackage.Type }))
                    {
                        _newModule.AssociatedDeviceList.Add(_oldDevice);
                    }

                    _newSegment.ModulePackageList.Add(_newModule);
                }

                foreach (var _oldAccessory in _oldSegment.AccessoryPackageListDataModel.Select(accessoryPackage => new V1.ControlUnit.AccessoryPackageDataModel { Reference = accessoryPackage.Reference, Quantity = accessoryPackage.Quantity, Type = accessoryPackage.Type }))
                {
                    _newSegment.AccessoryPackageListDataModel.Add(_oldAccessory);
                }
                
                _newIsland.SegmentList.Add(_newSegment);
            }
            
        }

        /// <summary>
        /// Walks the old generated areas and builds a V2 area for each local, remote or distributed
        /// one. The tests are independent, so an area matching several interfaces is converted once
        /// per match. The local area's CPU is resolved in the catalog from the old reference.
        /// </summary>
        private IControlUnitTopology ConvertOldGeneratedControlUnit(V1.Interface.Plant.IControlUnitTopology oldControlUnit)
        {
            var _v2ControlUnit = new ControlUnitDataModel(){Comment = String.Empty};
            foreach (var area in oldControlUnit.PartialAreaListDataModel)
            {
                if (area is V1.Interface.Plant.ILocalArea)
                {
                    var _oldArea = (V1.Interface.Plant.ILocalArea)area;
                    var _v2Area = new LocalAreaDataModel
                    {
                        Name = _oldArea.Name,
                        Cpu = CatalogHelper.GetNewProductFromReference<V2.Interface.Product.Module.IMXXModule>(_oldArea.Cpu.Reference, "PACCatalog", true)
                    };
                    ConvertOldDropArea(_oldArea, _v2Area);
                }
                
                if (area is V1.Interface.Plant.IRemoteArea)
                {
                    var _oldArea = (V1.Interface.Plant.IRemoteArea)area;
                    var _v2Area = new RemoteAreaDataModel
                    {
                        Name = _oldArea.Name
                    };
                    ConvertOldDropArea(_oldArea, _v2Area);
                }
                
                if (area is V1.Interface.Plant.IDistributedArea)
                {
                    var _oldArea = (V1.Interface.Plant.IDistributedArea)area;
                    var _v2Area = new DistributedAreaDataModel
                    {
                        Name = _oldArea.Name
                    };
                    ConvertOldDistributedArea(_oldArea, _v2Area);
                }
            }

            return _v2ControlUnit;
        }

        #endregion

        #region ControlUnit Edition Converter

        /// <summary>
        /// Copies the legacy edition tree field by field into new V2 objects. Buses hold drops,
        /// racks, modules and accessories, while islands hold segments, modules and accessories. A
        /// null old configuration gives an empty configuration with an empty bus list. NetworkBus
        /// is set only when the old one exists.
        /// </summary>
        private ILegacyConfiguration ConvertOldControlUnitEdition(V1.Interface.Plant.Legacy.ILegacyConfiguration oldConf)
        {
            var _v2Conf = new ConfigurationV3() {
                Bus = new List<IConfBus>()
            };

            if (oldConf == null)
                return _v2Conf;

            foreach (var _oldBus in oldConf.Bus)
            {
                // Each level is created with its own empty child list before children are added.
                // An old bus with no drops therefore converts to an empty drop list rather than
                // null.
                var _v2Bus = new Conf_Bus()
                {
                    Drop = new List<IConfDrop>(),
                    Name = _oldBus.Name,
                    Num = _oldBus.Num,
                    Type = _oldBus.Type,
                    HeadPos = _oldBus.HeadPos
                };
                foreach (var _oldDrop in _oldBus.Drop)
                {
                    var _v2Drop = new Conf_Drop
                    {
                        Rack = new List<IConfRack>(),
                        AreaName = _oldDrop.AreaName,
                        Num = _oldDrop.Num,
                        Type = _oldDrop.Type
                    };
                    foreach (var _oldRack in _oldDrop.Rack)
                    {
                        var _v2Rack = new Conf_Rack
                        {
                            Module = new List<IConfModule>(),
                            Num = _oldRack.Num,
                            Pos = _oldRack.Pos,
                            Ref = _oldRack.Ref,
                            Description = _oldRack.Description,
                            Size = _oldRack.Size,
                            RuggedizedReference = _oldRack.RuggedizedReference,
                            IsSelected = _oldRack.IsSelected
                        };
                        foreach (var _oldModule in _oldRack.Module)
                        {
                            var _v2Module = new Conf_Module
                            {
                                Accessories = new List<IConfAccessory>(),
                                Pos = _oldModule.Pos,
                                Ref = _oldModule.Ref,
                                RuggedizedReference = _oldModule.RuggedizedReference,
                                IsSelected = _oldModule.IsSelected,
                                Size = _oldModule.Size,
                                Description = _oldModule.Description
                            };


                            foreach (var _oldAccessory in _oldModule.Accessories.Select(accessory => new Conf_Accessory { Ref = accessory.Ref, Quantity = accessory.Quantity, Description = accessory.Description, Type = accessory.Type }))
                            {
                                _v2Module.Accessories.Add(_oldAccessory);
                            }
                            
                            _v2Rack.Module.Add(_v2Module);
                        }

                        foreach (var _oldAccessory in _oldRack.Accessories.Select(accessory => new Conf_Accessory { Ref = accessory.Ref, Quantity = accessory.Quantity, Description = accessory.Description, Type = accessory.Type }))
                        {
                            _v2Rack.Accessories.Add(_oldAccessory);
                        }
                        _v2Drop.Rack.Add(_v2Rack);
                    }
                    _v2Bus.Drop.Add(_v2Drop);
                }

                // Islands are copied after drops, into a list created here.
                _v2Bus.Island = new List<IConfIsland>();
                foreach (var _oldIsland in _oldBus.Island)
                {
                    var _v2Island = new Conf_Island
                    {
                        Segment = new List<IConfSegment>(),
                        AreaName            = _oldIsland.AreaName,
                        IslandKey           = _oldIsland.IslandKey,
                        Length              = _oldIsland.Length,
                        NbModulesConfigured = _oldIsland.NbModulesConfigured
                    };
                    foreach (var _oldSegment in _oldIsland.Segment)
                    {
                        var _v2Segment = new Conf_Segment {
                            Index     = _oldSegment.Index,
                            Length    = _oldSegment.Length,
                            NbAuxPowerSupply = _oldSegment.NbAuxPowerSupply
                        };
                        foreach (var _oldModule in _oldSegment.Module)
                        {
                            // Island modules use the island-specific module type and copy no Size
                            // value.
                            var _v2Module = new Conf_STB_Module
                            {
                                Accessories = new List<IConfAccessory>(),
                                Pos = _oldModule.Pos,
                                Ref = _oldModule.Ref,
                                RuggedizedReference = _oldModule.RuggedizedReference,
                                IsSelected = _oldModule.IsSelected,
                                Description = _oldModule.Description
                            };
                            foreach (var _oldAccessory in _oldModule.Accessories.Select(accessory => new Conf_Accessory { Ref = accessory.Ref, Quantity = accessory.Quantity, Description = accessory.Description, Type = accessory.Type }))
                            {
                                _v2Module.Accessories.Add(_oldAccessory);
                            }

                            _v2Segment.Module.Add(_v2Module);
                        }

                        foreach (var _oldAccessory in _oldSegment.Accessories.Select(accessory => new Conf_Accessory { Ref = accessory.Ref, Quantity = accessory.Quantity, Description = accessory.Description, Type = accessory.Type }))
                        {
                            _v2Segment.Accessories.Add(_oldAccessory);
                        }
                        
                        _v2Island.Segment.Add(_v2Segment);
                    }

                    _v2Bus.Island.Add(_v2Island);
                }

                _v2Conf.Bus.Add(_v2Bus);
            }

            if (oldConf.NetworkBus == null)
                return _v2Conf;

            _v2Conf.NetworkBus = new Conf_ListNetworkBus {BusList = new List<IConfNetworkBus>()};

            foreach (var _oldBus in oldConf.NetworkBus.BusList)
            {
                // Bus types are converted by member name through Enum.Parse, which throws when the
                // old name has no member in the target enum.
                var _v2Bus = new Conf_NetworkBus
                {
                    EnumType = (V2.Interface.Enum.BusTypeEnum) Enum.Parse(typeof(BusTypeEnum), _oldBus.EnumType.ToString()),
                    Name     = _oldBus.Name,
                    Type     = _oldBus.Type
                };

                // A gateway master keeps its bus name, and any other master becomes a plain
                // network bus master. The shared fields below are copied for both.
                if (_oldBus.BusMaster != null)
                {
                    if (_oldBus.BusMaster is V1.Interface.Plant.Legacy.IConfNetworkGatewayBusMaster)
                    {
                        var _gateway = new Conf_NetworkGatewayBusMaster
                        {
                            BusName = (_oldBus.BusMaster as V1.Interface.Plant.Legacy.IConfNetworkGatewayBusMaster).BusName
                        };
                        _v2Bus.BusMaster = _gateway;
                    }
                    else
                    {
                        _v2Bus.BusMaster = new Conf_NetworkBusMaster();
                    }


                    _v2Bus.BusMaster.AreaName               = _oldBus.BusMaster.AreaName;
                    _v2Bus.BusMaster.Bus                    = _oldBus.BusMaster.Bus;
                    _v2Bus.BusMaster.BusType                = (V2.Interface.Enum.BusTypeEnum)Enum.Parse(typeof(BusTypeEnum), _oldBus.BusMaster.BusType.ToString());
                    _v2Bus.BusMaster.DisplayModuleName      = _oldBus.BusMaster.DisplayModuleName;
                    _v2Bus.BusMaster.Drop                   = _oldBus.BusMaster.Drop;
                    _v2Bus.BusMaster.ModuleReference        = _oldBus.BusMaster.ModuleReference;
                    _v2Bus.BusMaster.Pos                    = _oldBus.BusMaster.Pos;
                    _v2Bus.BusMaster.Rack                   = _oldBus.BusMaster.Rack;
                }

                // A device list is created only when both the outer and the inner old list exist.
                // Each entry keeps its profile name and quantity.
                if (_oldBus.DeviceList != null)
                {
                    if (_oldBus.DeviceList.DeviceList != null)
                    {
                        _v2Bus.DeviceList = new Conf_PackageList() {DeviceList = new List<IConfPackage>()};

                        foreach (var package in _oldBus.DeviceList.DeviceList.Select(package => new Conf_Package {ProfileName = package.ProfileName, Quantity = package.Quantity}))
                        {
                            _v2Bus.DeviceList.DeviceList.Add(package);
                        }
                    }
                }

                // The infrastructure profile is copied only when present; otherwise it stays
                // unset.
                if (_oldBus.InfraProfile != null)
                {
                   _v2Bus.InfraProfile = new Conf_Package {ProfileName = _oldBus.InfraProfile.ProfileName, Quantity = _oldBus.InfraProfile.Quantity};
                }

                _v2Conf.NetworkBus.BusList.Add(_v2Bus);
            }
            
            return _v2Conf;
        }
        
        #endregion
    }
    #endregion
}
