/*
 * Carries user-edited data from a previous configuration into a newly built one, runs the Unity
 * analyze and export in the background, swaps or clears control units, renames profile references,
 * writes generation scripts to temporary files and exposes the builder's event hooks. The
 * accessory merge works in two passes over the same key scheme: it indexes the old configuration's
 * racks and modules by position and reference, then looks each new rack and module up by the same
 * key. The background methods share CurrentControlUnit, PreviousControlUnit, CurrentPlant and the
 * _UnityAnalyzeIsInProgress flag. Each one shows the navigation popup before its work starts and
 * hides it when that work ends.
 */
namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    using DataModel;
    using Interface.AutoConfiguration.PlantConfiguration;
    using Interface.Event;
    using Interface.Events;
    using Interface.Plant;
    using Interface.Plant.Event;
    using Interface.Plant.Legacy;
    using Interface.Plant.script;
    using Interface.Product;
    using ProductCatalog.Core;
    using ProductCatalog.Plant;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Utilities;
    using Utilities.Services;
    using MELSALIO.Common.Utilities;
    using MELSALIO.Common.Interface.Event;
    using MELSALIO.Common.Interface.Project;
    using MELSALIO.Common.Interface.Application;

    /// <summary>
    /// Provides methods to handle configuration modification and generation.
    /// </summary>
    public partial class ConfigurationBuilder : IConfigurationBuilder, IEventPublisher
    {
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static ConfigurationBuilder _instance = null;

        /// <summary>
        /// An object used for ensuring synchronisation in Instance.
        /// </summary>
        private static object _instanceLock = new object();

        /// <summary>
        /// Restores accessories into newConf and returns that same instance, changed in place. Keys
        /// are "bus.drop.rack.ref" for racks, "bus.drop.rack.pos.refPrefix" for rack modules and
        /// "bus.islandKey.segmentIndex.pos.refPrefix" for STB modules. For example, bus "", drop
        /// "2", rack "1" and a module at pos "3" with Ref "ABC.01" give "0.2.1.3.ABC", so a module
        /// keeps its accessories only if it stays in the same slot with the same reference prefix.
        /// </summary>
        private ConfigurationV3 MergeOldConfigurationWithNewControlUnitForModuleAccessories(ConfigurationV3 oldConf, ConfigurationV3 newConf)
        {
            // With no old configuration, newConf is returned untouched, and its empty Num values
            // are not normalized either.
            if (oldConf == null)
            { return newConf; }

            //Copy version of accessory activation
            newConf.IsAccessoriesAlreadyEdited = oldConf.IsAccessoriesAlreadyEdited;

            // The dictionary holds the old configuration's own list objects, so restored modules
            // share those lists with oldConf rather than receiving copies.
            Dictionary<string, List<IConfAccessory>> accessoriesBackup = new Dictionary<string, List<IConfAccessory>>();
            foreach (Conf_Bus bus in oldConf.Bus)
            {
                // Empty numbers are written back as "0" on oldConf itself, so the old keys match
                // the keys built from newConf, which is normalized the same way below.
                if (string.IsNullOrEmpty(bus.Num))
                {
                    bus.Num = "0"; //Bus is 0 if not defined
                }
                if (bus.Drop != null)
                {
                    foreach (Conf_Drop drop in bus.Drop)
                    {
                        if (string.IsNullOrEmpty(drop.Num))
                        {
                            drop.Num = "0";//Drop is 0 if not defined
                        }
                        if (drop.Rack != null)
                        {

                            foreach (Conf_Rack rack in drop.Rack)
                            {
                                if (string.IsNullOrEmpty(rack.Num))
                                {
                                    rack.Num = "0";//Rack is 0 if not defined
                                }
                                // Rack keys are added without a ContainsKey check, so two old
                                // racks with the same bus, drop, number and reference make Add
                                // throw.
                                string keyRack = $"{bus.Num}.{drop.Num}.{rack.Num}.{rack.Ref}";
                                accessoriesBackup.Add(keyRack, rack.Accessories);
                                if (rack.Module != null)
                                {
                                    foreach (Conf_Module module in rack.Module)
                                    {
                                        // Only the text before the first '.' of the module
                                        // reference is used, so "ABC.01" and "ABC.02" share a key;
                                        // a null or empty Ref is used as it stands.
                                        string keyModule = $"{bus.Num}.{drop.Num}.{rack.Num}.{module.Pos}.{(!string.IsNullOrEmpty(module.Ref) ? module.Ref.Split('.').FirstOrDefault() : module.Ref)}";
                                        // When two old modules produce the same key, the first one
                                        // seen keeps its accessories.
                                        if (!accessoriesBackup.ContainsKey(keyModule))
                                        {
                                            accessoriesBackup.Add(keyModule, module.Accessories);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Island modules have no drop or rack, so their key uses the island key and
                // segment index in those places.
                if (bus.Island != null)
                {
                    foreach (Conf_Island island in bus.Island)
                    {
                        if (island.Segment != null)
                        {
                            foreach (Conf_Segment segment in island.Segment)
                            {
                                if (segment.Module != null)
                                {
                                    foreach (Conf_STB_Module module in segment.Module)
                                    {
                                        string keyModule = $"{bus.Num}.{island.IslandKey}.{segment.Index}.{module.Pos}.{(!string.IsNullOrEmpty(module.Ref) ? module.Ref.Split('.').FirstOrDefault() : module.Ref)}";
                                        if (!accessoriesBackup.ContainsKey(keyModule))
                                        {
                                            accessoriesBackup.Add(keyModule, module.Accessories);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The second pass must build keys exactly as the first did; a change to the key format
            // in one pass needs the same change in the other.
            foreach (Conf_Bus bus in newConf.Bus)
            {
                if (string.IsNullOrEmpty(bus.Num))
                {
                    bus.Num = "0"; //Bus is 0 if not defined
                }
                if (bus.Drop != null)
                {
                    foreach (Conf_Drop drop in bus.Drop)
                    {
                        if (string.IsNullOrEmpty(drop.Num))
                        {
                            drop.Num = "0";//Drop is 0 if not defined
                        }
                        if (drop.Rack != null)
                        {

                            foreach (Conf_Rack rack in drop.Rack)
                            {
                                if (string.IsNullOrEmpty(rack.Num))
                                {
                                    rack.Num = "0";//Rack is 0 if not defined
                                }
                                string keyRack = $"{bus.Num}.{drop.Num}.{rack.Num}.{rack.Ref}";
                                // Old rack accessories are restored only when the old list is
                                // non-empty; otherwise the newly generated list is kept.
                                if (accessoriesBackup.ContainsKey(keyRack) && accessoriesBackup[keyRack].Count > 0)
                                {
                                    rack.Accessories = accessoriesBackup[keyRack];
                                }
                                if (rack.Module != null)
                                {//Replace accessories in Built configuration
                                    foreach (Conf_Module module in rack.Module)
                                    {
                                        string keyModule= $"{bus.Num}.{drop.Num}.{rack.Num}.{module.Pos}.{(!string.IsNullOrEmpty(module.Ref) ? module.Ref.Split('.').FirstOrDefault() : module.Ref)}";
                                        if (accessoriesBackup.ContainsKey(keyModule))
                                        {
                                            // If the new module already has accessories with
                                            // CanBeErased false, only the old erasable ones are
                                            // appended. For example, new [A fixed] and old [B
                                            // erasable, C fixed] give [A, B]. Otherwise the old
                                            // list replaces the new one. The lazy query runs at
                                            // Any(), before AddRange changes the list.
                                            IEnumerable<IConfAccessory> genericAccessories = module.Accessories.Where(a => !a.CanBeErased);//Avoid to put standard accessories into old user configuration if Accessories are generic
                                            if (genericAccessories.Any())
                                            {
                                                module.Accessories.AddRange(accessoriesBackup[keyModule].Where(a => a.CanBeErased));
                                            }
                                            else
                                            {
                                                // This replacement happens even when the old list is
                                                // empty, unlike the rack case above.
                                                module.Accessories = accessoriesBackup[keyModule];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (bus.Island != null)
                {
                    foreach (Conf_Island island in bus.Island)
                    {
                        if (island.Segment != null)
                        {
                            foreach (Conf_Segment segment in island.Segment)
                            {
                                if (segment.Module != null)
                                {//Replace accessories in Built configuration
                                    foreach (Conf_STB_Module module in segment.Module)
                                    {
                                        string keyModule= $"{bus.Num}.{island.IslandKey}.{segment.Index}.{module.Pos}.{(!string.IsNullOrEmpty(module.Ref) ? module.Ref.Split('.').FirstOrDefault() : module.Ref)}";
                                        if (accessoriesBackup.ContainsKey(keyModule))
                                        {
                                            // STB modules take the old list whenever the key
                                            // matches, with no CanBeErased filtering.
                                            module.Accessories = accessoriesBackup[keyModule];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return newConf;
        }

        /// <summary>
        /// Copies the old network bus section wholesale, as the same object, when it contains at
        /// least one bus; otherwise newConf keeps its own.
        /// </summary>
        private ConfigurationV3 MergeOldConfigurationWithNewControlUnitForNetworkBus(ConfigurationV3 oldConf, ConfigurationV3 newConf)
        {
            if (oldConf == null || oldConf.NetworkBus == null || oldConf.NetworkBus.BusList == null || oldConf.NetworkBus.BusList.Count == 0)
            {
                return newConf;
            }

            newConf.NetworkBus = oldConf.NetworkBus;

            return newConf;
        }

        #region IConfigurationBuilder Members

        #region Save methods

        /// <summary>
        /// Raises a save event for the directory of the currently selected control unit.
        /// </summary>
        /// <param name="path">Path to save automatic configuration to.</param>
        /// <returns>Always true.</returns>
        public bool SaveAutomaticConfiguration(string path, IControlUnitConfiguration automaticConfiguration = null)
        {
            if (automaticConfiguration == null)
            {
                automaticConfiguration = CurrentAutomaticConfiguration;
            }

            // Saving is done only by raising a "Save" action event carrying the control unit's
            // directory under the project folder; whatever handles that event does the writing.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "Save",
                new DirectoryEventArgs(Path.Combine(_env.ProjectFolder, CurrentControlUnitFileInfo.Directory)),
                Constants.ConfigurationBuilder_MODULE_NAME));

            // The result is true whether or not any handler acts on the event.
            return true;
        }

        #endregion Save methods

        #region IConfigurationBuilder members	

        private async void AnalyzeAndExportProjectInBackground(bool sendConfigurationChangedTrigger)
        {
            // async void makes this fire-and-forget: the caller continues at once and cannot await
            // completion or observe exceptions.
            await Task.Run(() => AnalyzeAndExportProject(sendConfigurationChangedTrigger));
        }

        private async void AnalyzeAndExportProject(bool sendConfigurationChangedTrigger)
        {
            // The flag is set before the worker starts and cleared only at its end, so it covers
            // the whole analyze, export and merge.
            _UnityAnalyzeIsInProgress = true;
            NavigationService.Instance.ShowNavigationPopup();

            await Task.Run(() =>
            {
                try
                {
                    bool result = true;

                    // An analyze failure is reported to the user log, but the export below is
                    // still attempted.
                    result = _UnityDriver.AnalyzeProject().IsOperationSuccessful;

                    if (!result)
                    {
                        ApplicationContext.EventManager.Raise("Error during Unity analyze", EventType.Error, "UserLog");
                        result = false;
                    }
                    // The &= operator always evaluates the export call, even when result is
                    // already false, and the steps that follow run only if both analyze and export
                    // succeeded.
                    result &=
                        _UnityDriver.ExportProject(Path.Combine(CurrentControlUnitFileInfo.TemporaryDirectory,
                            Constants.UNITY_EXPORTED_ZEF_FILE_NAME)).IsOperationSuccessful;
                    if (result)
                    {
                        // The temporary edition file overwrites the persistent one only if it
                        // exists; the merge runs either way.
                        if (File.Exists(CurrentControlUnitFileInfo.TmpUnityEditionFile))
                        {
                            File.Copy(CurrentControlUnitFileInfo.TmpUnityEditionFile,
                                CurrentControlUnitFileInfo.UnityEditionFile, true);
                        }

                        // Bus master modules are rebuilt and the plant update is raised only when
                        // the Unity output was merged.
                        bool fileMerged = MergeUnityOutputFileWithBuilderConfiguration();

                        if (fileMerged)
                        {
                            // The reset comes first, so the following update rebuilds the bus
                            // master associations from the current control unit after the previous
                            // ones are cleared.
                            ResetBusMasterModulesFromCurrentConfiguration();
                            UpdateBusMasterModulesFromCurrentControlUnitAndAssociateThemToBus();

                            CurrentPlant.RaisePlantUpdate();
                        }
                    }
                }
                catch (Exception e)
                {
                    // The log entry carries the exception message plus one level of inner
                    // exception message.
                    ApplicationContext.EventManager.Raise("Error after Unity analyze", EventType.Error, "UserLog");
                    ApplicationContext.Logger.Error(
                        e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message);
                }

                // These lines sit after the try/catch, so the popup is hidden and the flag cleared
                // after a success, a failed result, or an exception thrown inside the try.
                NavigationService.Instance.HideNavigationPopup();
                _UnityAnalyzeIsInProgress = false;
            });
        }

        /// <summary>
        /// Drops the saved previous control unit on a worker thread and, when asked, also clears
        /// the selection by passing nulls to SelectControlUnit.
        /// </summary>
        private async void ClearPreviousControlUnit(bool deselectControlUnit)
        {
            NavigationService.Instance.ShowNavigationPopup();

            await Task.Run(() =>
            {
                PreviousControlUnit = null;
                if (deselectControlUnit)
                {
                    SelectControlUnit(null, null);
                }
                NavigationService.Instance.HideNavigationPopup();
            });
        }

        private async void RestorePreviousControlUnit()
        {
            NavigationService.Instance.ShowNavigationPopup();

            await Task.Run(() =>
            {
                if (CurrentPlant != null)
                {
                    // The plant is told about the swap while CurrentControlUnit still holds the
                    // outgoing unit; moving this below the assignment would pass the same unit
                    // twice.
                    CurrentPlant.UpdateControlUnit(CurrentControlUnit, PreviousControlUnit);
                }
                CurrentControlUnit = PreviousControlUnit;
                if (CurrentPlant != null)
                {
                    CurrentPlant.RaisePlantUpdate();
                }
                // Cleared only after the assignment, so the restored unit is already held by
                // CurrentControlUnit.
                PreviousControlUnit = null;
                SelectControlUnit(null, null);
                NavigationService.Instance.HideNavigationPopup();
            });
        }

        private void OnDeleteProfileEvent(object sender, DeleteProfileEventArgs e)
        {
        }

        private void OnRenameProfileEvent(object sender, RenameProfileEventArgs e)
        {
            if (CurrentPlant == null)
            {
                return;
            }

            // With no plant or no control units there is nothing to rename.
            if (CurrentPlant.ControlUnits == null || CurrentPlant.ControlUnits.Count() < 1)
            {
                return;
            }

            //Change infraProfile and Device name in all opened plants if needed
            foreach (IControlUnit controlUnit in CurrentPlant.ControlUnits)
            {
                // The 'as' cast yields null for any other configuration type, so those control
                // units are skipped.
                ConfigurationV3 oldConfiguration = controlUnit.OldConfiguration as ConfigurationV3;
                if (oldConfiguration != null && oldConfiguration.NetworkBus != null && oldConfiguration.NetworkBus.BusList != null)
                {
                    // Only old configurations that are ConfigurationV3 with a network bus list are
                    // updated.
                    foreach (IConfNetworkBus cfNetworkBus in oldConfiguration.NetworkBus.BusList)
                    {
                        if (cfNetworkBus.DeviceList != null && cfNetworkBus.DeviceList.DeviceList != null)
                        {
                            foreach (IConfPackage cfPackage in cfNetworkBus.DeviceList.DeviceList)
                            {
                                // Device-list entries are renamed only when the renamed profile's
                                // catalog family is "Device".
                                if (cfPackage.ProfileName == e.oldName &&
                                    e.newProfile.CatalogFamily == "Device")
                                {
                                    cfPackage.ProfileName = e.newProfile.Name;
                                    // Continues after each rename, so every matching reference
                                    // across all control units is changed.
                                    continue;
                                }
                            }

                            // The bus's infrastructure profile is renamed only when the catalog
                            // family is "Network".
                            if (cfNetworkBus.InfraProfile != null && cfNetworkBus.InfraProfile.ProfileName == e.oldName &&
                                e.newProfile.CatalogFamily == "Network")
                            {
                                cfNetworkBus.InfraProfile.ProfileName = e.newProfile.Name;
                                continue;
                            }
                        }
                    }
                }
            }
        }

        public IQueryBuilder ConvertModelToFlatGenerationScript(IControlUnit controlUnit)
        {
            // The cast requires a ControlUnitDataModel; any other IControlUnit implementation
            // throws InvalidCastException.
            IQueryBuilder qbModule = _scriptBuilder.ConvertModelToFlatGenerationScript((ControlUnitDataModel)controlUnit);
            // The script text is also written to a fixed file in the temporary project folder,
            // replacing that file on each call.
            File.WriteAllText(Path.Combine(_env.TmpProjectFolder, @"FlatGenerationScript.txt"), qbModule.ToString());
            return qbModule;
        }

        public IQueryBuilder ConvertModelToTopologyGenerationScript(IControlUnit controlUnit)
        {
            IQueryBuilder qbModule = _scriptBuilder.ConvertModelToTopologyGenerationScript((ControlUnitDataModel)controlUnit);
            // Same pattern as the flat script, written to its own fixed file.
            File.WriteAllText(Path.Combine(_env.TmpProjectFolder, @"TopologyGenerationScript.txt"), qbModule.ToString());
            return qbModule;
        }

        #endregion IConfigurationBuilder members

        #endregion IConfigurationBuilder Members

        public IProjectInformation ProjectInformation { get { return _projectInformation; } }

        public void ModuleGenericOperationRequested(IOperationEventArgs eventArgs)
        {
            // The request is forwarded only when a handler is attached and the arguments are
            // non-null; otherwise nothing happens.
            if (_opRequested != null && eventArgs != null)
            {
                _opRequested(this, eventArgs);
            }
        }

        #region IEventPublisher

        public string EventPublisherName { get { return Constants.CONFIGURATION_BUILDER; } }

        public void RaiseEvent(IEvent theEvent)
        {
        }

        public void RaiseEvent(Object theEvent)
        {
        }

        public bool Subscribe(IEventSubscriber subscriber)
        {
            return false;
        }

        public void Subscribe(EventHandler<IConfigurationImpactEventArgs> handler)
        {
            // Typed handlers attach directly to ConfigurationChanged; UnSubscribe must receive the
            // same delegate for removal to take effect.
            ConfigurationChanged += handler;
        }

        public void UnSubscribe(EventHandler<IConfigurationImpactEventArgs> handler)
        {
            ConfigurationChanged -= handler;
        }


        public bool UnSubscribe(IEventSubscriber subscriber)
        {
            return false;
        }

        #endregion IEventPublisher

        /// <summary>
        /// Raises a builder event whose context always matches and reports as occurring, with error
        /// level NO_ERROR.
        /// </summary>
        private void RaiseError(ErrorEnum error, string message)
        {
            // The error code comes from the caller, and the message is carried as the location
            // description with this builder as publisher.
            new BuilderEvent(error, new EventContext
            {
                ErrorLevel = ErrorLevelEnum.NO_ERROR,
                Location = new EventLocation
                {
                    Publisher = this,
                    Description = message,
                    RootCause = null
                },
                IsEventOccuring = () => true,
                IsThereContextMatch = () => true,
                Context = null
            }).Raise();
        }
    }
}
