/*
 * Manages a plant's control units, the application options, the Unity project driven by
 * _UnityDriver, and the generation of a control unit's configuration. Most work is handed to other
 * modules by raising named Action events ("New", "Load", "Save", "Update", "ValidateModel")
 * through ApplicationContext.EventManager. Load and Save then read _projectEventReceived after the
 * raise to see whether a handler acknowledged it. Generation runs two rule-engine script passes,
 * rebuilds the legacy configuration from the resulting topology and saves it. It then optionally
 * opens it in Unity and merges accessories and network buses back from the configuration it
 * replaced. CurrentControlUnit and _controlUnitModel are shared by nearly every method, and
 * _controlUnitModel only exists after Init has run.
 */
using Ancestry.Daisy.Program;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Resources;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Plant.Event;
using MELSALIO.PSxBuilder.Interface.Plant.script;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.RuleEngine;
using MELSALIO.PSxBuilder.Resources;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;
using MELSALIO.PSxBuilder.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Product = MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    /// <summary>Class managed by the core application</summary>
    public partial class ConfigurationBuilder : MELSALIO.PSxBuilder.Interface.Plant.IConfigurationBuilder, IEventPublisher
    {
        #region Propriété

        /// <summary>
        /// Asks the PAC catalog for its CPUs on every read, so the result always reflects the
        /// catalog's current content.
        /// </summary>
        public IEnumerable<IMXXModule> GetCpuFullList
        {
            get
            {
                var PACCatalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                return PACCatalog.GetAllCPUs();
            }
        }

        /// <summary>
        /// Falls back to the full catalog CPU list unless Unity is both installed and in use, in
        /// which case the driver's own compatible list is returned.
        /// </summary>
        public IEnumerable<IMXXModule> GetCompatibleCPUList
        {
            get
            {
                if (IsUnityInstalled && IsUnityUsed)
                {
                    return _UnityDriver.CompatibleCpuList;
                }
                return GetCpuFullList;
            }
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Close the unity project opened by PSxBuilder.
        /// </summary>
        /// <returns>True if the operation is a success, false otherwise.</returns>
        public bool CloseUnityProject()
        {
            // Short-circuits: with no project open, Close is never called and false is returned.
            return IsUnityProjectAlreadyOpened && _UnityDriver.Close().IsOperationSuccessful;
        }

        /// <summary>
        /// Show or hide the unity frame containing the project loaded by PSxBuilder.
        /// </summary>
        /// <param name="show">True to show, false otherwise.</param>
        /// <returns>True if the Unity project is displayed, false otherwise.</returns>
        public bool ShowUnityFrame(bool show)
        {
            // Same guard as CloseUnityProject: the visibility change is only attempted when a
            // project is open, otherwise false.
            return IsUnityProjectAlreadyOpened && _UnityDriver.ChangeUnityFrameVisibility(show).IsOperationSuccessful;
        }

        /// <summary>
        /// Open an already existing unity project;
        /// If a project is already opened then it is closed.
        /// </summary>
        /// <param name="filePath">Path of the unity project file.</param>
        /// <returns>True if the loading is a success, false otherwise.</returns>
        public bool ImportUnityProject(string filePath)
        {
            // Pending events are cleared before opening so that events raised by the import are
            // not mixed with earlier ones.
            ApplicationContext.EventManager.ClearAllEvents();
            if(IsUnityProjectAlreadyOpened)
            {
                // Closing first keeps only one project open in the driver; the result of the close
                // is not checked.
                CloseUnityProject();
            }
            // The result is captured before waiting, so the return value reflects only whether
            // Open succeeded, not how the analysis that follows ends.
            var result = ((MELSALIO.Common.Interface.IBasicMethods)_UnityDriver).Open(filePath).IsOperationSuccessful;
            WaitForUnityAnalyze();
            return result;
        }

        /// <summary>
        /// Blocks the calling thread while _UnityAnalyzeIsInProgress stays true, polling every 500
        /// ms for at most 2400 passes, that is 1200 seconds (20 minutes).
        /// </summary>
        private void WaitForUnityAnalyze()
        {
            // The flag is read again on every pass, so the wait ends as soon as it turns false;
            // after 2400 passes the method returns even if it is still true.
            for (int i = 0; _UnityAnalyzeIsInProgress && i < 2400; i++)
            {
                
                Thread.Sleep(500);
            }
        }

        public IOptions GetOptions()
        {
            return _optionsModel.DataModel;
        }

        public void SetOptions(IOptions options)
        {
            // The new options replace the model's data before anything else reads them, so
            // InitUnity and the subscribers below see the new values.
            _optionsModel.DataModel = options;
            if (IsUnityUsed)
            {
                // Unity is reinitialised only when the new options say it is used; turning it off
                // does not trigger any teardown here.
                InitUnity();
            }
            // Subscribers are notified last with the options object itself; with no subscribers
            // the null-conditional call does nothing.
            _optionsChanged?.Invoke(this, options);
        }

        public void SaveOptions()
        {
            // Options are always written to the same fixed file name under the saved-applications
            // directory, overwriting the previous save.
            _optionsModel.Save(Path.Combine(_env.SavedApplicationsDirectoryPath, Constants.OPTIONS_XML_FILE));
        }

        /// <summary>Initialize the core library</summary>
        public bool Init(string filePath = null)
        {
            try
            {
                // The catalog is looked up by name and cast with as, so a missing catalog or one
                // of another type both give null and make Init return false before any of the
                // set-up below runs.
                var pacCatalog = CatalogManager.Instance.GetCatalog("PACCatalog") as PACCatalog;
                if (pacCatalog == null)
                    return false;

                var allModule = pacCatalog.ObjectList.Where(obj => obj is IMXXModule);
                // Keeps modules that can act as master on a bus: the type must be a Modbus
                // gateway, Ethernet communication module or CPU, and either IsModbus or
                // IsIOScanning must be exactly "yes". For example, a CPU_MODULE with IsModbus "no"
                // and IsIOScanning "yes" is kept, and one with both "no" is dropped. The string
                // comparisons are case-sensitive.
                _BusMasterModuleListInCatalog =
                    allModule.Cast<IMXXModule>()
                             .Where(mod => (mod.Type == "MODBUS_GATEWAY_COMMUNICATION_MODULE" && mod.GetPropertyValue("IsModbus")        == "yes") ||
                                           (mod.Type == "MODBUS_GATEWAY_COMMUNICATION_MODULE" && mod.GetPropertyValue("IsIOScanning")    == "yes") ||
                                           (mod.Type == "ETHERNET_COMMUNICATION_MODULE"       && mod.GetPropertyValue("IsModbus")        == "yes") ||
                                           (mod.Type == "ETHERNET_COMMUNICATION_MODULE"       && mod.GetPropertyValue("IsIOScanning")    == "yes") ||
                                           (mod.Type == "CPU_MODULE"                          && mod.GetPropertyValue("IsModbus")        == "yes") ||
                                           (mod.Type == "CPU_MODULE"                          && mod.GetPropertyValue("IsIOScanning")    == "yes")) //Bus means master on bus, no metter the protocol MODBUS,uni-te,...
                             .ToList();
            }
            catch (Exception)
            {
                // A failure while reading the catalog is reported but does not stop Init, which
                // still creates its helpers and returns true; the bus-master list then keeps
                // whatever value it had before.
                RaiseError(ErrorEnum.ERROR_ID_CANNOT_RETRIEVE_LIST_OF_BUS_MASTER_IN_CATALOG, EventTranslations_EN.ERROR_ID_CANNOT_RETRIEVE_LIST_OF_BUS_MASTER_IN_CATALOG);
            }
            
            _errorManagement = ErrorManagement.GetInstance();
            _scriptBuilder = new ConfigurationScriptBuilder();
            _controlUnitModel = new ControlUnitModel();
            // Each call to Init adds these handlers again, so they run once for every Init call
            // made.
            ProfileManager.Instance.RenameEvent += OnRenameProfileEvent;
            ProfileManager.Instance.DeleteEvent += OnDeleteProfileEvent;
            //global filePath is currently useless

            return true;
        }

        public bool Create()
        {
            // A fresh workspace is created first, so the plant file path below points into the new
            // project folder.
            _env.CreateNewWorkspace();
            _currentPlantFilePath = Path.Combine(_env.ProjectBaseFolder, Constants.PLANT_PSX);
            // The default plant is copied over any existing file of that name and announced
            // through the "New" event, whose handlers receive its path.
            File.Copy(Path.Combine(_env.ResourcesPath, Constants.DEFAULT_PLANT_PSX), _currentPlantFilePath, true);

            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "New", new FileEventArgs(_currentPlantFilePath),
                                                             Constants.ConfigurationBuilder_MODULE_NAME));

            // The copied plant file is removed once Raise returns, so it is only present on disk
            // while the "New" event is being raised.
            if (File.Exists(_currentPlantFilePath)) File.Delete(_currentPlantFilePath);

            return true;
        }

        public bool Load(string filePath)
        {
            _env.CreateNewWorkspace();
            // The flag is reset before raising, so only an acknowledgment that happens during this
            // raise makes Load succeed.
            _projectEventReceived = false;
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Load", new FileEventArgs(filePath),
                                                 Constants.ConfigurationBuilder_MODULE_NAME));
            //We acknowledge the load only if we received a load event (which is not done when we load an old configuration xfc)
            if (_projectEventReceived)
            {
                // The current plant path changes only on acknowledgment; on failure the previous
                // path is kept, although the workspace has already been recreated.
                _currentPlantFilePath = filePath;
            }
            return _projectEventReceived;
        }

        public bool Save(string filePath = null)
        {
            // With no path given the plant is saved back to the file it was loaded from or created
            // under.
            if (filePath == null)
            {
                filePath = _currentPlantFilePath;
            }
            _projectEventReceived = false;
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Save",
               new FileEventArgs(filePath), Constants.ConfigurationBuilder_MODULE_NAME));
            return _projectEventReceived;
        }

        public void TriggerGeneration()
        {
            _generationRequired?.Invoke(this, null);
        }

        /// <summary> Create a new configuration, and force a Graph display concerning the new Configuration  </summary>
        /// <returns>the new configuration</returns>
        public IControlUnit CreateControlUnit()
        {
            // The unit receives a name generated by the plant and null for the other two
            // constructor arguments, and is added to the plant immediately.
            IControlUnit controlUnit = _controlUnitModel.New(CurrentPlant.GenerateUniqueName(),null,null);
            AddControlUnit(controlUnit);
            return controlUnit;
        }

        public void ResetControlUnit(bool keepDistributedAreasIntact = false)
        {
            // Nothing is reset until a generation has produced a topology.
            if (CurrentControlUnit.LastGeneratedTopology == null)
                return;
            // Removes local and remote areas, and distributed areas too unless
            // keepDistributedAreasIntact is true, directly from the generated topology's list; the
            // list assigned below is that same list.
            CurrentControlUnit.LastGeneratedTopology.PartialAreaListDataModel.RemoveAll(area => (area is ILocalArea || area is IRemoteArea || (area is IDistributedArea && !keepDistributedAreasIntact)));
            // The legacy configuration is rebuilt from an empty ConfigurationV3 merged with the
            // trimmed topology, then the unit's name, areas and buses are taken from that
            // topology.
            CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitFormat(new ConfigurationV3(), (ControlUnitDataModel)CurrentControlUnit.LastGeneratedTopology);
            CurrentControlUnit.Name = ((ControlUnitDataModel)CurrentControlUnit.LastGeneratedTopology).Name;
            CurrentControlUnit.PartialAreaListDataModel = CurrentControlUnit.LastGeneratedTopology.PartialAreaListDataModel;
            CurrentControlUnit.BusListDataModel      = CurrentControlUnit.LastGeneratedTopology.BusListDataModel;
            // Passing a null path saves and raises events without copying the accessory edition
            // file anywhere.
            SaveControlUnit(null, CurrentControlUnit.OldConfiguration);
        }

        /// <summary> Add a Configuration  </summary>
        /// <param name="controlUnit"> Configuration to add </param>
        public void AddControlUnit(IControlUnit controlUnit) => CurrentPlant.AddControlUnit(controlUnit);

        /// <summary> remove a Configuration  </summary>
        /// <param name="controlUnit"> Configuration to remove </param>
        public void RemoveControlUnit(IControlUnit controlUnit)
        {
            CurrentPlant.RemoveControlUnit(controlUnit);
            // Subscribers learn about the removal only after the plant no longer holds the unit.
            _configurationChanged?.Invoke(this, new ConfigurationImpactEventArgs(controlUnit));
        }

        /// <summary> Fetch all Configurations of the current Plant </summary>
        /// <returns>the configurations of the current Plant</returns>
        public IEnumerable<IControlUnit> GetControlUnits() => CurrentPlant.GetControlUnits();


        /// <summary> apply modifications regarding the selected Configuration </summary>
        /// <remarks> modify the Configuration </remarks>
        public async void ApplyModifications(bool deselectControlUnit = true)
        {
            // The method contains no await, so despite being async it runs to completion before
            // returning.
            ClearPreviousControlUnit(deselectControlUnit);
        }


        /// <summary> cancel modifications regarding the selected Configuration </summary>
        /// <remarks> get the Configuration in a saved state </remarks>
        public async void CancelModifications()
        {
            // The method contains no await, so the restore completes synchronously.
            RestorePreviousControlUnit();
        }

        /// <summary> select a configuration </summary>
        /// <remarks> selection has an impact on the user edition </remarks>
        public bool SelectControlUnit(IControlUnit controlUnit, IConfigurationImpactEventArgs eventArgs = null)
        {
            // A copy is taken under the same name before the switch, giving CancelModifications a
            // saved state to go back to.
            if (controlUnit != null)
                PreviousControlUnit = _controlUnitModel.Copy(controlUnit.Name, controlUnit);
            // Deselecting, that is passing null while a unit is selected, asks for the edited
            // model to be validated and closes any open Unity project.
            if (controlUnit == null && CurrentControlUnit != null)
            {
                ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "ValidateModel",
                                                                  new ModelEventArgs(CurrentControlUnit), Constants.PlantEdition_MODULE_NAME));
                CloseUnityProject();
            }
            CurrentControlUnit = controlUnit;
            
            // A null selection ends here and always succeeds.
            if (controlUnit == null)
                return true;
            
            // Bus-master modules are cleared first and then rebuilt from the newly selected unit,
            // so nothing from the previously selected unit remains attached to its buses.
            ResetBusMasterModulesFromCurrentConfiguration();
            UpdateBusMasterModulesFromCurrentControlUnitAndAssociateThemToBus();
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Update",
                                                                              new ModelEventArgs(controlUnit), Constants.PlantEdition_MODULE_NAME));
            return true;

        }

        /// <summary> rename a Configuration  </summary>
        /// <param name="controlUnit"> Configuration where rename will be applied </param>
        /// <param name="newName"> name to apply </param>
        /// <returns>true if rename is ok</returns>
        public bool RenameControlUnit(IControlUnit controlUnit, string newName)
        {
            // A badly formed name is rejected before either the model or the plant is touched.
            if (!CheckNameWellFormness(newName))
                return false;
            var oldName = controlUnit.Name;
            // The model is renamed first and the plant second. If the plant rename fails (the
            // name is another unit's), the model takes its old name back and the method returns false.
            if (!_controlUnitModel.Rename(controlUnit, newName)) return false;
            if (!CurrentPlant.RenameControlUnit(oldName, newName))
            {
                controlUnit.Name = oldName;
                return false;
            }
            // The plant update is raised only when both renames succeeded.
            CurrentPlant.RaisePlantUpdate();
            return true;
        }

        /// <summary> copy a Configuration  </summary>
        /// <param name="controlUnit"> Configuration to copy from</param>
        /// <returns>the copied configuration</returns>
        public IControlUnit CopyControlUnit(IControlUnit controlUnit)
        {
            // The copy receives a fresh unique name from the plant instead of the source unit's
            // name, so the two can coexist.
            IControlUnit copyControlUnit = _controlUnitModel.Copy(CurrentPlant.GenerateUniqueName(), controlUnit);
            CurrentPlant.AddControlUnit(copyControlUnit);
            // With its default argument this also deselects the current unit before the plant
            // update is raised.
            ApplyModifications();
            CurrentPlant.RaisePlantUpdate();
            return copyControlUnit;
        }

        public IConfigurationStatistics GetControlUnitStatistics(IControlUnit model) => CurrentPlant.GetControlUnitStatistics(model);

        /// <summary> load a saved configuration </summary>
        /// <remarks> replace the Configuration by a saved state </remarks>
        /// <returns>true if load is ok</returns>
        public bool LoadControlUnit()
        {
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Update",
                                                              new ModelEventArgs(CurrentControlUnit), Constants.ConfigurationBuilder_MODULE_NAME));
            return true;
        }

        /// <summary> update a Configuration  </summary>
        /// <param name="configuration"> configuration to use </param>
        /// <returns>true if update is ok</returns>
        public bool UpdateControlUnit(ILegacyConfiguration configuration = null)
        {
            // The configuration is stored even when it is null, so calling without an argument
            // clears OldConfiguration before the "Update" event is raised.
            CurrentControlUnit.OldConfiguration = configuration;
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Update",
                                                              new ModelEventArgs(CurrentControlUnit), Constants.ConfigurationBuilder_MODULE_NAME));
            return true;
        }

        /// <summary> save  a Configuration  </summary>
        /// <param name="path"> path where the Configuration will be saved</param>
        /// <param name="configuration"> configuration to use </param>
        /// <returns>true if save is ok</returns>
        public bool SaveControlUnit(string path = null, ILegacyConfiguration configuration = null)
        {
            // With no configuration given, the ControlUnitDataModel property is used.
            if (configuration == null)
                configuration = ControlUnitDataModel;
            UpdateControlUnit(configuration);
            // The "Save" event carries the unit's directory inside the project folder; handlers
            // are expected to write the unit's files there.
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Save",
                                                     new DirectoryEventArgs(Path.Combine(_env.ProjectFolder, CurrentControlUnitFileInfo.Directory)), Constants.ConfigurationBuilder_MODULE_NAME));
            // When a path is given, the accessory edition file is copied there and overwrites any
            // existing file; GenerateControlUnit uses this to fill its raw generated file.
            if (path != null)
                File.Copy(CurrentControlUnitFileInfo.AccessoryEditionFile, path, true);
            return true;
        }

        private void DeleteGeneratedFile(string xafFile)
        {
            if (File.Exists(xafFile))
                File.Delete(xafFile);
        }

        /// <summary> generate a Configuration  </summary>
        /// <param name="path"> path where the Configuration will be generated</param>
        /// <returns>true if generation is ok</returns>
        public bool GenerateControlUnit(string path)
        {
            // The configuration in place before generation is kept for the accessory and
            // network-bus merge at the end; the cast requires OldConfiguration to be null or a
            // ConfigurationV3, otherwise it throws.
            var previousConfiguration = (ConfigurationV3)CurrentControlUnit.OldConfiguration;
            var tempFile   = CurrentControlUnitFileInfo.RawGeneratedFile;
            var tempModel  = new ConfigurationV3();

            // The topology is cleared first, so any failing step leaves it null instead of holding
            // the result of an earlier generation.
            CurrentControlUnit.LastGeneratedTopology = null;

            //step 1 : generate current project configuration  and extract product list   

            var generationScript     = ConvertModelToFlatGenerationScript(CurrentControlUnit);
            var currentContextBundle = new ContextBundle();
            var engine               = Engine.GetInstance();
            var plantDataModel       = new PlantDataModel();
            CountByReferenceBySegmentByCategoryByGroupByArea channelCounts;
            // First pass: the flat script built from the unit is run against an empty plant model;
            // its context bundle supplies the per-area channel counts used after generation.
            var scriptResult         = engine.Execute(generationScript.ToString(), plantDataModel, currentContextBundle);

            if (scriptResult.Result)
            {
                var currentTopology = scriptResult.Attachements["CURRENT_TOPOLOGY"];
                channelCounts = currentContextBundle.Get<CountByReferenceBySegmentByCategoryByGroupByArea>("OUTPUT_CHANNEl_COUNTS");
                //Step2 : with the current topology of the current project, re generate a clean project
                generationScript     = ConvertModelToTopologyGenerationScript(plantDataModel.ControlUnits[0]); 
                // A new bundle and plant model are used so the second pass does not see the first
                // pass's results.
                currentContextBundle = new ContextBundle();
                plantDataModel       = new PlantDataModel();
                scriptResult         = engine.Execute(generationScript.ToString(), plantDataModel, currentContextBundle);
                if (scriptResult.Result)
                {
                    // The attachment is read with as, so an attachment that is not a
                    // ControlUnitDataModel leaves the topology null and makes step 3 fail.
                    CurrentControlUnit.LastGeneratedTopology = scriptResult.Attachements["CURRENT_TOPOLOGY"] as ControlUnitDataModel;
                }
                else
                {
                    // On any failed pass the raw generated file is deleted so no partial output
                    // remains, and false is returned.
                    DeleteGeneratedFile(tempFile);
                    return false;
                }
            }
            else
            {
                DeleteGeneratedFile(tempFile);
                return false;
            }

            //Step3 : with clean project, create a new xac with old format : 
            if (CurrentControlUnit.LastGeneratedTopology != null)
            {
                // Same rebuild as ResetControlUnit but without removing areas; the save copies the
                // accessory edition file into tempFile.
                CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitFormat(new ConfigurationV3(), (ControlUnitDataModel)CurrentControlUnit.LastGeneratedTopology);
                CurrentControlUnit.Name             = ((ControlUnitDataModel)CurrentControlUnit.LastGeneratedTopology).Name;
                CurrentControlUnit.PartialAreaListDataModel = CurrentControlUnit.LastGeneratedTopology.PartialAreaListDataModel;
                CurrentControlUnit.BusListDataModel      = CurrentControlUnit.LastGeneratedTopology.BusListDataModel;
                SaveControlUnit(tempFile, CurrentControlUnit.OldConfiguration);
            }
            else
            {
                DeleteGeneratedFile(tempFile);
                return false;
            }

            // Legacy counts come from the rebuilt configuration, while the STB counts come from
            // the first script pass; both are written into CurrentAutomaticConfiguration.
            var outputChannelCounts = ComputeChannelCountFromLegacyConfiguration(CurrentControlUnit.OldConfiguration);
            InjectSTBDispatchedChannelCountBackIntoConfiguration(channelCounts, CurrentAutomaticConfiguration);
            InjectMXXDispatchedChannelCountBackIntoConfiguration(outputChannelCounts, CurrentAutomaticConfiguration);
            

            // Unity is skipped entirely when not ready; when ready but the CPU is unsupported, the
            // user is shown the CPU found and the compatible list, and an information entry is
            // logged.
            if (IsUnityReadyToUse)
            {
                if (IsCpuSupportedByUnity)
                {
                    var opened = OpenProjectInUnity(CurrentControlUnit.OldConfiguration);

                    if (opened)
                    {
                        // References are adjusted only after a successful open, and the
                        // configuration is then saved to the Unity edition file so that what Unity
                        // added is kept.
                        ParseConfigurationToTreatCaseOfReferencesWithTrailingT();
                        var newFilePath = CurrentControlUnitFileInfo.UnityEditionFile;
                        var configurationModel = new ConfigurationModelV3((ConfigurationV3)CurrentControlUnit.OldConfiguration);
                        configurationModel.Save(newFilePath);//re save with new informations injected by unity
                    }
                    else
                    {
                        // A failed open is only logged; generation continues and still returns
                        // true.
                        ApplicationContext.EventManager.Raise("Configuration will not be generated in Unity", EventType.Information, "UserLog");
                    }
                }
                else
                {
                    DisplayMessageProductNotSupportedByUnity(FindCpuReferenceFromConfiguration(CurrentControlUnit.OldConfiguration), GetCompatibleCPUList);
                    ApplicationContext.EventManager.Raise("Configuration will not be generated in Unity", EventType.Information, "UserLog");
                }
            }

            if (previousConfiguration != null)
            {
                // Accessories and network buses from the configuration that existed before
                // generation are merged into the new one, in that order, and bus masters are
                // cleared for the rebuild below.
                CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitForModuleAccessories(previousConfiguration, CurrentControlUnit.OldConfiguration as ConfigurationV3);
                CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitForNetworkBus(previousConfiguration, CurrentControlUnit.OldConfiguration as ConfigurationV3);
                ResetBusMasterModulesFromCurrentConfiguration();
            }

            var xacfile = Path.Combine(_env.ProjectFolder, Constants.LAST_GENERATED_XAC);
            // The automatic configuration is always saved under the fixed last-generated name in
            // the project folder, replacing the previous one.
            SaveAutomaticConfiguration(xacfile);

            // Bus masters are rebuilt from the new configuration before the "Update" event, so its
            // handlers see the buses already associated.
            UpdateBusMasterModulesFromCurrentControlUnitAndAssociateThemToBus();
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(EventType.Action, "Update",
                                                              new ModelEventArgs(CurrentControlUnit), Constants.ControlUnitEdition_MODULE_NAME));

            return true;
        }


        /// <summary>
        /// Convert a flat bus,drop,rack,module list into a channelcount
        /// </summary>
        private IReadOnlyDictionary<string, int> ComputeChannelCountFromLegacyConfiguration(ILegacyConfiguration configuration)
        {
            var accumulator = new Dictionary<string, int>();
            foreach (IConfBusMxx bus in configuration.Bus)
            {
                // Buses with no drops add nothing.
                if (bus.Drop != null)
                {
                    foreach (var drop in bus.Drop)
                    {
                        foreach (IConfRackV3 rack in drop.Rack)
                        {
                            foreach (var module in rack.Module)
                            {
                                // The catalog is queried for each module; references it does not
                                // know as IMXXModule are skipped and add nothing to any count.
                                var mxxModule = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IMXXModule>(module.Ref);
                                if (mxxModule != null)
                                {
                                    // The key is the four strings joined with no separator. For
                                    // example, area "A1", group "G", category "C" and reference
                                    // "R" give "A1GCR"; two such modules with ChannelNumber 16
                                    // store 16 and then add 16, giving 32.
                                    if (!accumulator.ContainsKey(drop.AreaName + module.CategoryGroup + module.Category + mxxModule.Reference))
                                    {
                                        accumulator[drop.AreaName + module.CategoryGroup + module.Category + mxxModule.Reference] = mxxModule.ChannelNumber;
                                    }
                                    else
                                    {
                                        accumulator[drop.AreaName + module.CategoryGroup + module.Category + mxxModule.Reference]  +=mxxModule.ChannelNumber;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return accumulator;
        }

        /// <summary>
        /// Appends the trailing T to the module references that the product catalog only knows with it.
        /// </summary>
        private void ParseConfigurationToTreatCaseOfReferencesWithTrailingT()
        {
            // Does nothing when the unit has no legacy configuration.
            if (CurrentControlUnit.OldConfiguration != null)
            {
                // The foreach casts each element to the concrete Conf_ types, so an element of
                // another type throws InvalidCastException.
                foreach (Conf_Bus bus in CurrentControlUnit.OldConfiguration.Bus)
                {
                    if (bus.Drop != null)
                    {
                        foreach (Conf_Drop drop in bus.Drop)
                        {

                            foreach (Conf_Rack rack in drop.Rack)
                            {
                                foreach (Conf_Module module in rack.Module)
                                {
                                    // The comparisons are exact and case-sensitive, and a
                                    // reference that already ends in T no longer matches, so each
                                    // module receives at most one T and a second call changes
                                    // nothing.
                                    if (module.Ref.Equals("BMXCPS3540"))
                                    {
                                        module.Ref = module.Ref + "T";
                                    }

                                    if (module.Ref.Equals("BMXDDI1604"))
                                    {
                                        module.Ref = module.Ref + "T";
                                    }

                                    if (module.Ref.Equals("BMXDRA0804"))
                                    {
                                        module.Ref = module.Ref + "T";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }

}
