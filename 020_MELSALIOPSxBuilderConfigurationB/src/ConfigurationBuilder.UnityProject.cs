/*
 * Rebuilds a Unity programming project from a legacy plant configuration, and also closes and
 * purges the files a Unity project leaves behind. OpenProjectInUnity is the entry point. It picks
 * a configuration, falling back to the current control unit's old one, and checks that Unity is
 * enabled in the options. It then hands the build to InternalOpenProjectInUnity, and on success
 * analyzes, exports and waits. The build finds the CPU in the first rack, creates the project for
 * it and replaces the root rack. It then adds drops, racks and modules bus by bus through the
 * Unity driver, folding failures into one boolean result.
 */
namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    using DataModel;
    using ProductCatalog.Catalog;
    using ProductCatalog.Catalog.Base;
    using Resources;
    using MELSALIO.Common.Interface.Application;
    using MELSALIO.Common.Interface.Event;
    using MELSALIO.Common.Interface.EventArgs;
    using MELSALIO.Common.Interface.Product;
    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.Interface.Event;
    using MELSALIO.PSxBuilder.Interface.Plant;
    using MELSALIO.PSxBuilder.Interface.Plant.Event;
    using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
    using MELSALIO.PSxBuilder.Interface.Product;
    using MELSALIO.PSxBuilder.Interface.Product.Module;
    using MELSALIO.PSxBuilder.Utilities;
    using MELSALIO.Common.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;

    /// <summary>
    /// This class allows us to handle Unity features according to the user's context.
    /// </summary>
    /// <seealso cref="MELSALIO.PSxBuilder.Interface.Plant.IConfigurationBuilder" />
    public partial class ConfigurationBuilder: IConfigurationBuilder, IEventPublisher
    {
        #region IConfigurationBuilder Members

        /// <summary>
        /// Resets the Unity project : removes the archive containing application elements (.zef for v2.3 and .xef for v.3 and up).
        /// </summary>
        /// <returns>True if Unity has been successfully purged; otherwise false.</returns>
        public bool ResetUnityProject()
        {
            // Stays false when no project is open, so nothing is deleted and the caller sees
            // failure.
            bool result = false;

            if (_UnityDriver.IsProjectOpened == true)
            {
                // If the first close fails, it is retried once after a one-second pause; files are
                // deleted only after a close has succeeded.
                result = CloseUnityProject();

                if(false == result)
                {
                    Thread.Sleep(1000);
                    result = CloseUnityProject();
                }

                if (result)
                {
                    // Both archive names are removed whichever one exists; File.Exists skips the
                    // ones that are absent.
                    string zefFileName   = Path.Combine(_env.TmpProjectFolder, Constants.UNITY_EXPORTED_ZEF_FILE_NAME);
                    string xefFileName   = Path.Combine(_env.TmpProjectFolder, Constants.UNITY_EXPORTED_XEF_FILE_NAME);
                    // The current control unit's edition file is deleted along with the exported
                    // archives.
                    string unityFileName = CurrentControlUnitFileInfo.UnityEditionFile;

                    if (File.Exists(zefFileName)) File.Delete(zefFileName);
                    if (File.Exists(xefFileName)) File.Delete(xefFileName);
                    if (File.Exists(unityFileName)) File.Delete(unityFileName);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the new project in Unity using the CPU reference given in parameter.
        /// </summary>
        /// <param name="cpuReference">The CPU reference.</param>
        /// <returns>True if Unity has been successfully instanciated; otherwise false.</returns>
        public bool CreateNewProjectInUnity(string cpuReference)
        {
            // New is reached through the IBasicMethods interface; on failure an error is raised
            // and the analysis wait is skipped.
            if (((MELSALIO.Common.Interface.IBasicMethods)_UnityDriver).New(cpuReference).IsOperationSuccessful == false)
            {
                RaiseError(ErrorEnum.ERROR_ID_UNITY_CANNOT_CREATE_PROJECT, EventTranslations_EN.ERROR_ID_UNITY_CANNOT_CREATE_PROJECT);
                return false;
            }

            // Reached only after New succeeded, so a true result means the project exists and
            // WaitForUnityAnalyze has returned.
            WaitForUnityAnalyze();
            return true;
        }

        /// <summary>
        /// Opens the project in unity.
        /// </summary>
        /// <param name="configuration">if set to the configuration to use for opening the project)</param>
        /// <returns>True if Unity has been successfully opened; otherwise false.</returns>
        public bool OpenProjectInUnity(ILegacyConfiguration configuration = null)
        {
            // With no argument, the current control unit's old configuration is used; if there is
            // none, the method returns false without raising any error.
            if (configuration == null)
            {
                if(CurrentControlUnit != null && CurrentControlUnit.OldConfiguration != null)
                {
                    configuration = CurrentControlUnit.OldConfiguration;
                }
                else
                {
                    return false;
                }
            }

            // A disabled Unity option also returns false silently; this is checked only after a
            // configuration has been found.
            if (_optionsModel.DataModel.IsUnityUsed == false)
            {
                return false;
            }

            // The internal build raises its own errors; when it fails, analyze and export are not
            // run.
            bool result = InternalOpenProjectInUnity(configuration);

            if (result == false)
            {
                return false;
            }

            AnalyzeAndExportProject(false);
            WaitForUnityAnalyze();

            return true;
        }
        #endregion

        /// <summary>
        /// Raises a message naming the Unity versions that support a product, and does nothing when
        /// the reference is already in productList. For a version entry "A_B" whose product
        /// property "UNITY_A_B" holds "v", the list gains "A.B(v) ". The entries are concatenated,
        /// each with its trailing space.
        /// </summary>
        private void DisplayMessageProductNotSupportedByUnity(string reference, IEnumerable<IProduct> productList)
        {
            if(productList.Any(c => c.Reference == reference)) return;

            var pac = MELSALIO.Common.ProductCatalog.Catalog.CatalogManager.Instance.GetCatalog<PACCatalog >();
            var product = pac.Generation.GetProductFromReference<IProduct   >(reference);

            string defaultMessage = string.Format("Product '{0}' is not supported by Unity", reference);

            // A reference unknown to the PAC catalog falls back to the generic message.
            if (product == null)
            {
                ApplicationContext.EventManager.Raise(defaultMessage);
            }

            else
            {
                var Unityversions = new List<string>();
                foreach (string version in SUPPORTED_UNITY_VERSIONS)
                {
                    string value = product.GetPropertyValue<string >(string.Format("UNITY_{0}",version));
                    if (string.IsNullOrEmpty(value) == false)
                    {
                        Unityversions.Add(string.Format("{0}({1}) ",version.Replace("_","."),value));
                    }
                }

                // A product with no UNITY_ property filled for any supported version also gets the
                // generic message.
                if(Unityversions.Count==0)
                {
                    ApplicationContext.EventManager.Raise(defaultMessage);
                }
                else
                {
                    string unityVersionSupported = string.Concat(Unityversions);
                    ApplicationContext.EventManager.Raise(string.Format("Product '{0}' is supported only with Unity {1}", reference, unityVersionSupported));
                }
            }
        }

        /// <summary>
        /// Returns the reference of the first module, in rack order, of bus 0 / drop 0 / rack 0
        /// that matches a CPU in the full CPU list. It returns null when that path or its module
        /// list is null or empty, or when no module matches. Example: modules [power supply, CPU X,
        /// I/O] give X.
        /// </summary>
        private string FindCpuReferenceFromConfiguration(ILegacyConfiguration configuration)
        {
            if(configuration == null
                || configuration.Bus == null || configuration.Bus[0] == null
                || configuration.Bus[0].Drop == null || configuration.Bus[0].Drop[0] == null
                || configuration.Bus[0].Drop[0].Rack == null || configuration.Bus[0].Drop[0].Rack[0] == null
                || configuration.Bus[0].Drop[0].Rack[0].Module == null || configuration.Bus[0].Drop[0].Rack[0].Module.Count == 0)
            {
                return null;
            }

            // The CPU list is read once and then searched for every module of the first rack.
            IEnumerable<IMXXModule> cpuList = GetCpuFullList;

            string result = configuration.Bus[0].Drop[0].Rack[0]
                                .Module
                                .Where(module => cpuList.Any(cpu => cpu.Reference == module.Ref))
                                .Select(module => new { module = module, matchingCpu = cpuList.FirstOrDefault(cpu => cpu.Reference == module.Ref) })
                                .Where(a => a.matchingCpu != null)
                                 .Select(a => a.matchingCpu.Reference)
                                 .FirstOrDefault()
                ;

            return result;
        }

        /// <summary>
        /// Internals the open project in unity.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// True if Unity has been successfully opened; otherwise false.
        /// </returns>
        private bool InternalOpenProjectInUnity(ILegacyConfiguration configuration)
        {
            // Starts true and is ANDed with each step, so one failure sticks while later steps may
            // still run.
            bool result = true;

            PACCatalog PACCatalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            try
            {
                // Nothing is created unless Unity reports ready; otherwise a not-ready error is
                // raised.
                result = IsUnityReadyToUse;

                if (result == false)
                {
                    RaiseError(ErrorEnum.ERROR_ID_UNITYPRO_NOT_READY, EventTranslations_EN.ERROR_ID_UNITYPRO_NOT_READY);
                    return false;
                }

                string cpuReference = FindCpuReferenceFromConfiguration(configuration);            

                if (cpuReference == null)
                {
                    RaiseError(ErrorEnum.ERROR_ID_NO_CPU_DETECTED_IN_CONFIGURATION, EventTranslations_EN.ERROR_ID_NO_CPU_DETECTED_IN_CONFIGURATION);
                    return false;
                }

                // The catalog CPU's IsHotStandby property decides later whether extra local racks
                // in drop 0 are skipped.
                IMXXModule cpu = PACCatalog.GetProductFromReference<IMXXModule>(cpuReference);
                bool isHotStandby = cpu.GetPropertyValue<bool>("IsHotStandby");

                // Creating the project places the CPU itself, which is why the module loop skips
                // any module with the CPU's reference.
                result &= CreateNewProjectInUnity(cpu.Reference);
                if (result == false)
                    return false;

                try
                {
                    // The root is rack 0 of drop 0 of bus 0, put at position 0 of the new project.
                    // Any exception while looking it up or replacing it ends the build with its
                    // own message.
                    IRack root = PACCatalog.GetProductFromReference<IRack>(configuration.Bus[0].Drop[0].Rack[0].Ref);
                    result &= _UnityDriver.ReplaceRack(root.Reference, 0).IsOperationSuccessful;
                    if (result == false)
                    {
                        ApplicationContext.EventManager.Raise(string.Format("Cannot add rack {0}. Unity generation cancelled.", root.Reference));
                        // Tells the user which Unity versions support the rack, unless the driver
                        // lists it as compatible.
                        DisplayMessageProductNotSupportedByUnity(root.Reference, _UnityDriver.CompatibleRackList);
                        return false;
                    }
                }
                catch
                {
                    ApplicationContext.EventManager.Raise("Cannot configure first rack. Unity generation cancelled.");
                    return false;
                }

                if (configuration.Bus != null)
                {
                    // Only buses with these three names are rebuilt; any other bus in the
                    // configuration is ignored.
                    var buses = configuration.Bus.Where(b => b.Name == "XBusMicro Basic" || b.Name == "XBusM580" || b.Name == "BusRIODIO").ToList();

                    //manage buses
                    foreach (IConfBus bus in buses)
                    {
                        // The two local bus names map to bus type 0 and BusRIODIO maps to 2; this
                        // number is passed to every driver add call below.
                        int busType = ((bus.Name == "XBusM580") || (bus.Name == "XBusMicro Basic")) ? 0 : 2;

                        //Buses have a valid drop
                        if (bus.Drop != null)
                        {
                            //manage drops
                            foreach (IConfDrop drop in bus.Drop)
                            {
                                // A drop that is not a Conf_Drop throws here and is caught by the
                                // outer handler as an internal error.
                                Conf_Drop _drop = (Conf_Drop)drop;
                                // Stays 0 when Num is null; TryParse also writes 0 when Num is not
                                // an integer.
                                int _dropNum = 0;

                                if (_drop.Num != null)
                                {
                                    int.TryParse(_drop.Num, out _dropNum);
                                }

                                // Drops are only added on the remote bus (type 2). A failed drop
                                // raises a warning, but its racks are still attempted.
                                if (busType != 0)
                                {
                                    result &= _UnityDriver.AddDrop(busType, _dropNum).IsOperationSuccessful;
                                    if (result == false)
                                    {
                                        RaiseError(ErrorEnum.WARNING_ID_DROP_NOT_ADDED_IN_UNITY, EventTranslations_EN.WARNING_ID_DROP_NOT_ADDED_IN_UNITY);
                                    }
                                }

                                //manage racks
                                if (_drop.Rack != null)
                                {
                                    // A rack skipped by the hot-standby rule below is skipped
                                    // whole, its modules included.
                                    foreach (IConfRack rack in _drop.Rack)
                                    {
                                        Conf_Rack _rack = (Conf_Rack)rack;
                                        int _rackNum = 0;

                                        if (_rack.Num != null)
                                        {
                                            int.TryParse(_rack.Num, out _rackNum);
                                        }

                                        //Configuration with 1 rack and HSBY = root rack already created : we do not create it again => continue
                                        if (isHotStandby && busType == 0 && _dropNum == 0 && _rackNum > 0)
                                        {
                                            continue;
                                        }

                                        // Only local rack 0 of drop 0, already placed by
                                        // ReplaceRack, is not added again. Example: BusRIODIO drop
                                        // 3 rack 0 calls AddRack(ref, 2, 3, 0).
                                        if (busType != 0 || _dropNum != 0 || _rackNum != 0)
                                        {
                                            //Create rack with all modules inside
                                            string newRackRef = PACCatalog.GetProductFromReference<IRack>(_rack.Ref).Reference;

                                            bool added = true;
                                            // added holds this rack's own outcome apart from the
                                            // running result, so a failed rack skips its modules
                                            // through continue.
                                            result &= added = _UnityDriver.AddRack(newRackRef, busType, _dropNum, _rackNum).IsOperationSuccessful;
                                            if (added == false)
                                            {
                                                RaiseError(ErrorEnum.WARNING_ID_RACK_NOT_ADDED_IN_UNITY, EventTranslations_EN.WARNING_ID_RACK_NOT_ADDED_IN_UNITY);
                                                continue;
                                            }
                                        }

                                        try
                                        {
                                            // The first module whose reference contains "CRA" is
                                            // taken as the master module of the rack.
                                            IConfModule modMaster = _rack.Module.FirstOrDefault(p => p.Ref.Contains("CRA"));

                                            // On remote rack 0 the master module is added before
                                            // the others, at its parsed position, which defaults
                                            // to 0.
                                            if (busType == 2 && _rackNum == 0)
                                            {
                                                if (modMaster != null)
                                                {
                                                    int pos = 0;
                                                    int.TryParse(modMaster.Pos, out pos);

                                                    //Workaround : reference should not engender any problem while generating Unity project
                                                    string[] refs = modMaster.Ref.Split('.');
                                                    // The truncation writes into the configuration
                                                    // object itself, for example "X.Y" becomes "X".
                                                    // Because modMaster is an element of _rack.Module,
                                                    // the loop below still matches and skips it.
                                                    modMaster.Ref = refs[0];
                                                    result &= _UnityDriver.AddModule(modMaster.Ref, busType, _dropNum, _rackNum, pos).IsOperationSuccessful;
                                                }
                                                else
                                                {
                                                    //should not occur - fail safe
                                                    RaiseError(ErrorEnum.ERROR_ID_NO_REMOTE_MASTER_MODULE_COULD_BE_CREATED, EventTranslations_EN.ERROR_ID_NO_REMOTE_MASTER_MODULE_COULD_BE_CREATED);
                                                    result = false;
                                                }
                                            }

                                            //manage modules in rack
                                            foreach (Conf_Module module in _rack.Module)
                                            {
                                                //skip loopback module added before
                                                //or CPU module that is automatically added with UnityDriver while creating a new project
                                                if (modMaster != null && module.Ref == modMaster.Ref || module.Ref == cpu.Reference)
                                                {
                                                    continue;
                                                }

                                                int pos = 0;

                                                // An empty or non-numeric Pos leaves the position at
                                                // 0.
                                                int.TryParse(module.Pos, out pos);

                                                //Instanciate module
                                                string newModRef = module.Ref;

                                                //All Modules are created relatively to their racks (within wrapper)
                                                if (_UnityDriver.AddModule(newModRef, busType, _dropNum, _rackNum, pos).IsOperationSuccessful==false)
                                                {
                                                    Event msg = new MELSALIO.Common.Utilities.Event(0)
                                                    {
                                                        Message = String.Format("The following module {0} could not be added in Unity project !", module.Ref),
                                                        Family = "UserLog",
                                                        ModuleName = this.ToString(),
                                                        Type = EventType.Error,
                                                        Duration = -1

                                                    };
                                                    ApplicationContext.EventManager.Raise(msg);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Any exception while handling a rack's modules raises
                                            // a warning and clears result; the next rack is still
                                            // processed.
                                            RaiseError(ErrorEnum.WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY, EventTranslations_EN.WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY);
                                            result = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any other exception ends the whole build with an internal error and false.
                RaiseError(ErrorEnum.ERROR_ID_INTERNAL_ERROR, EventTranslations_EN.ERROR_ID_INTERNAL_ERROR);
                result = false;
            }

            // True only if every readiness, creation, rack and drop step succeeded; failed
            // individual module adds do not count here.
            return result;
        }

        /// <summary>
        /// Copies the generated XAF file to the temporary directory.
        /// </summary>
        /// <param name="generatedXaf">The generated XAF.</param>
        public void CopyGeneratedXaf(string generatedXaf)
        {
            // The destination is a fixed file name in the control unit's temporary directory; an
            // existing copy is overwritten, and a missing source leaves it unchanged.
            string dest = Path.Combine(CurrentControlUnitFileInfo.TemporaryDirectory, Constants.GENERATED_XAF_FILE_NAME);

            if (File.Exists(generatedXaf))
            {
                File.Copy(generatedXaf, dest, true);
            }
        }
    }
}
