/*
 * Merges the expert-tool project file at UnityEditionFile, which must load as a ConfigurationV2,
 * with the builder's generated file at RawGeneratedFile, which is read as a ConfigurationV3. A
 * first pass copies area names, ruggedized flags, product lists, one module reference and
 * hot-standby CPU accessories from matching builder buses and drops onto the project side. A
 * second pass normalizes every project rack and device against the PAC catalog. The result is then
 * converted to V3 and merged into CurrentControlUnit.OldConfiguration. For a hot-standby CPU, the
 * first rack is duplicated as rack "1" before OldConfiguration is saved back over the project
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    public partial class ConfigurationBuilder : Interface.Plant.IConfigurationBuilder, Interface.Event.IEventPublisher
    {
        /// <summary>
        /// Returns false when the project file is missing, cannot be loaded, is not V2, or when the
        /// builder file cannot be loaded; with no CurrentControlUnit nothing is saved and false is
        /// returned; otherwise the result of SaveControlUnit is returned.
        /// </summary>
        public bool MergeUnityOutputFileWithBuilderConfiguration()
        {
            PACCatalog paCCatalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            string unityProjectFile = CurrentControlUnitFileInfo.UnityEditionFile;
            string builderFile = CurrentControlUnitFileInfo.RawGeneratedFile;

            // A missing builder file is replaced by an empty V3 model saved to disk, so the
            // existence check and load below have a file to read instead of failing.
            if (!File.Exists(builderFile))
            {
                ConfigurationModel emptyModel = new ConfigurationModel() { Conf = new ConfigurationV3() };
                emptyModel.Save(builderFile);
            }

            if (File.Exists(unityProjectFile) && File.Exists(builderFile))
            {

                ConfigurationModel unityConfigModel = new ConfigurationModel();

                bool isOk = unityConfigModel.Load(unityProjectFile);

                // The error is raised only when the load fails and also leaves Conf null; a failed
                // load that still sets Conf goes on to the V2 check.
                if (!isOk && unityConfigModel.Conf == null)
                {
                    RaiseError(ErrorEnum.ERROR_ID_CANNOT_OPEN_EXPERT_TOOL_PROJECT_FILE, EventTranslations_EN.ERROR_ID_CANNOT_OPEN_EXPERT_TOOL_PROJECT_FILE);
                    return false;
                }
                // A project file that loads as anything other than ConfigurationV2 ends the merge
                // with false and no error event.
                ConfigurationV2 conf_V2_from_unity = unityConfigModel.Conf as ConfigurationV2;

                if (conf_V2_from_unity == null)
                {
                    return false;
                }

                ConfigurationModel builderConfigModel = new ConfigurationModel();

                bool isOk_builderFile = builderConfigModel.Load(builderFile);

                if (!isOk_builderFile || builderConfigModel.Conf == null)
                {
                    return false;
                }
                ConfigurationV3 configuration_from_builder = builderConfigModel.Conf as ConfigurationV3;

                // Builder and project buses are paired by equal Num; a builder bus with no project
                // bus of the same Num is skipped entirely.
                foreach (IConfBus conf_Bus_from_builder in configuration_from_builder.Bus)
                {
                    IConfBus conf_Bus_from_unity = conf_V2_from_unity.GlobalNode.Bus.FirstOrDefault(p => ((IConfBusMxx)p).Num.Equals(((IConfBusMxx)conf_Bus_from_builder).Num));

                    if (conf_Bus_from_unity != null)
                    {
                        foreach (IConfDrop conf_Drop in ((IConfBusMxx)conf_Bus_from_builder).Drop)
                        {
                            // Area names are carried over only from builder drops that have one;
                            // the ruggedized, product list and module steps further down run for
                            // every drop.
                            if (!string.IsNullOrEmpty(conf_Drop.AreaName))
                            {
                                // On bus "0" every project drop takes the builder drop's area name
                                // whatever its number, while on other buses only the project drop
                                // with the same Num is renamed.
                                if (((IConfBusMxx)conf_Bus_from_builder).Num.Equals("0"))
                                {

                                    foreach (IConfDrop conf_Drop_from_unity in ((IConfBusMxx)conf_Bus_from_unity).Drop)
                                    {
                                        conf_Drop_from_unity.AreaName = conf_Drop.AreaName;
                                    }

                                    // The CPU handling assumes the project bus has at least one
                                    // drop and that drop has a rack; it uses only the first of
                                    // each.
                                    IConfDrop first_Drop_from_unity = ((IConfBusMxx)conf_Bus_from_unity).Drop.FirstOrDefault();

                                    IConfRack conf_Rack_from_unity = first_Drop_from_unity.Rack.FirstOrDefault();

                                    IConfModule cpuModule = null;
                                    // Device[1] is taken as the CPU and Device[0] as the power
                                    // supply. When that supply sits at Pos "-3" it is inserted
                                    // again at index 1, so [PS, CPU, X] becomes [PS, PS, CPU, X];
                                    // cpuModule still refers to the CPU object captured before the
                                    // insert.
                                    if (((IConfRackV2)conf_Rack_from_unity).Device.Count > 1)
                                    {
                                        cpuModule = ((IConfRackV2)conf_Rack_from_unity).Device[1];

                                        IConfModule ps_module = ((IConfRackV2)conf_Rack_from_unity).Device[0];
                                        if (ps_module != null && ps_module.Pos == "-3")
                                        {
                                            ((IConfRackV2)conf_Rack_from_unity).Device.Insert(1, ps_module);
                                        }
                                    }

                                    // cpuModule stays null when the rack has zero or one device,
                                    // which skips the accessory copy.
                                    if (cpuModule != null)
                                    {
                                        IMXXModule cpu_product = paCCatalog.GetProductFromReference<IMXXModule>(cpuModule.Ref);

                                        // Only a hot-standby CPU gets its accessories from the
                                        // builder CPU with the same reference in the builder's
                                        // first rack. If no builder module has that reference,
                                        // the accessories are left as they are.
                                        bool isHotStandBy = cpu_product.GetPropertyValue<bool>("IsHotStandby");

                                        if (isHotStandBy)
                                        {
                                            // The builder CPU is searched only in the first rack
                                            // of the current builder drop, read through its V3
                                            // Module list.
                                            IConfRack conf_Rack_from_builder = conf_Drop.Rack.FirstOrDefault();

                                            List<IConfModule> conf_Rack_from_builder_module = ((IConfRackV3)conf_Rack_from_builder).Module;

                                            IConfModule cpu_from_builder = conf_Rack_from_builder_module.FirstOrDefault(m => m.Ref == cpuModule.Ref);

                                            if (cpu_from_builder != null)
                                                cpuModule.Accessories = cpu_from_builder.Accessories; 
                                        }
                                    }




                                }
                                else
                                {
                                    IConfDrop conf_Drop_from_unity = ((IConfBusMxx)conf_Bus_from_unity).Drop.FirstOrDefault(p => p.Num.Equals(conf_Drop.Num));

                                    if (conf_Drop_from_unity != null)
                                    {
                                        conf_Drop_from_unity.AreaName = conf_Drop.AreaName;
                                    }
                                }
                            }
                            // The ruggedized flag goes to the first project drop whose AreaName
                            // equals the builder drop's. Equality is by string value, so an empty
                            // name does not match a null one, and a null name matches only a null
                            // one.
                            IConfDrop conf_Drop_from_unity_by_area = ((IConfBusMxx)conf_Bus_from_unity).Drop.FirstOrDefault(p => p.AreaName == conf_Drop.AreaName);

                            if (conf_Drop_from_unity_by_area != null)
                            {
                                conf_Drop_from_unity_by_area.UseRuggedizedHardware = conf_Drop.UseRuggedizedHardware;
                            }


                            // A non-empty builder product list replaces the project drop's list
                            // rather than being merged into it. Drop "0" targets the first project
                            // drop; any other Num, including null, targets the project drop with
                            // the same Num.
                            if (conf_Drop.ProductList != null && conf_Drop.ProductList.Count != 0)
                            {
                                IConfDrop conf_Drop_from_unity_by_num = conf_Drop.Num != "0" ? ((IConfBusMxx)conf_Bus_from_unity).Drop.FirstOrDefault(d => d.Num == conf_Drop.Num) : ((IConfBusMxx)conf_Bus_from_unity).Drop.FirstOrDefault();

                                if (conf_Drop_from_unity_by_num != null)
                                {
                                    // The list is new, but it holds the same product objects as
                                    // the builder drop, so both configurations share them
                                    // afterwards.
                                    conf_Drop_from_unity_by_num.ProductList = new List<IItemWithConfAccessory>();
                                    foreach (IItemWithConfAccessory product in conf_Drop.ProductList)
                                    {
                                        if (conf_Drop_from_unity_by_num != null) conf_Drop_from_unity_by_num.ProductList.Add(product);
                                    }
                                }
                                else
                                {
                                    // With no project drop to receive the list, the products are
                                    // dropped and an error is raised on the "UserLog" channel
                                    // instead of failing the merge.
                                    ApplicationContext.EventManager.Raise("Could not add external power supplies", EventType.Error, "UserLog", null, null);
                                }
                            }
                            foreach (IConfRack conf_Rack in conf_Drop.Rack)
                            {
                                foreach (IConfModule conf_Device in ((IConfRackV3)conf_Rack).Module)
                                {
                                    // Only builder modules whose reference equals this literal
                                    // with its spaces removed are copied into the project rack;
                                    // all other builder modules are left out.
                                    if (conf_Device.Ref.Equals("PMX NOW 0300".Replace(" ", "")))
                                    {
                                        IConfRack conf_Rack_from_unity;

                                        // With a drop number, the project drop and rack are
                                        // matched by Num, treating a project drop or rack with
                                        // null Num as number "0". Without one, every project drop
                                        // is searched and the first rack with a matching Num is
                                        // used.
                                        if (conf_Drop.Num != null)
                                        {
                                            IConfDrop conf_Drop_from_unity = ((IConfBusMxx)conf_Bus_from_unity).Drop.FirstOrDefault(p => p.Num == null ? conf_Drop.Num.Equals("0") : p.Num.Equals(conf_Drop.Num));

                                            conf_Rack_from_unity = conf_Drop_from_unity?.Rack.FirstOrDefault(p => p.Num == null ? conf_Rack.Num.Equals("0") : p.Num.Equals(conf_Rack.Num));

                                        }
                                        else
                                        {
                                            conf_Rack_from_unity = null;

                                            foreach (IConfDrop conf_Drop_from_unity in ((IConfBusMxx)conf_Bus_from_unity).Drop)
                                            {
                                                conf_Rack_from_unity = conf_Drop_from_unity.Rack.FirstOrDefault(p => p.Num == null ? conf_Rack.Num.Equals("0") : p.Num.Equals(conf_Rack.Num));
                                                if (conf_Rack_from_unity != null)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        if (conf_Rack_from_unity != null)
                                        {
                                            // The module is added only if no project device
                                            // already occupies the same Pos, so repeated merges do
                                            // not duplicate it. The added object is the builder's
                                            // own instance, not a copy.
                                            if (((IConfRackV2)conf_Rack_from_unity).Device.Count(p => p.Pos.Equals(conf_Device.Pos)) == 0)
                                            {
                                                ((IConfRackV2)conf_Rack_from_unity).Device.Add(conf_Device);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // This pass covers every project bus, including ones with no builder counterpart,
                // and casts each item to the concrete Conf_ types to reach Device and Description.
                foreach (Conf_Bus conf_Bus_from_unity in conf_V2_from_unity.GlobalNode.Bus)
                {
                    foreach (Conf_Drop conf_Drop in conf_Bus_from_unity.Drop)
                    {
                        if (string.IsNullOrEmpty(conf_Drop.AreaName))
                        {
                            // Drops still without a name after the merge get the default "Remote
                            // area".
                            conf_Drop.AreaName = "Remote area";
                        }

                        foreach (Conf_Rack conf_Rack in conf_Drop.Rack)
                        {
                            // The rack description always comes from the catalog when the
                            // reference is found; the ruggedized reference is set only for drops
                            // flagged for ruggedized hardware.
                            IRack rack_from_catalog = paCCatalog.GetProductFromReference<IRack>(conf_Rack.Ref);

                            if (rack_from_catalog != null)
                            {
                                conf_Rack.Description = rack_from_catalog.ShortDescription;
                                if (conf_Drop.UseRuggedizedHardware)
                                {
                                    conf_Rack.RuggedizedReference = rack_from_catalog.RuggedizedReference;
                                }
                            }

                            // Only the first device whose reference contains "CRA" gets a space
                            // inserted at index 9; for example, "ABCDEFGHIJKL" becomes "ABCDEFGHI
                            // JKL".
                            IConfModule crac_module = conf_Rack.Device.FirstOrDefault(p => p.Ref.Contains("CRA"));

                            if (crac_module != null)
                            {
                                crac_module.Ref = crac_module.Ref.Insert(9, " ");
                            }

                            // Devices with empty or null references are removed before the lookup
                            // loop, so the string operations below always work on a non-empty
                            // reference.
                            conf_Rack.Device.RemoveAll(d => string.IsNullOrEmpty(d.Ref));

                            foreach (Conf_Module conf_Device in conf_Rack.Device)
                            {
                                IMXXModule product_from_catalog = null;

                                // Any reference starting with "BMXNOM0200" is looked up by that
                                // fixed prefix, so every suffix maps to the same catalog product.
                                // A lookup exception leaves the product null.
                                if (conf_Device.Ref.StartsWith("BMXNOM0200"))
                                {
                                    try
                                    {
                                        product_from_catalog = paCCatalog.GetProductFromReference<IMXXModule>("BMXNOM0200");
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // Spaces are inserted at 6 first and then at 3, so the
                                        // first insert does not shift the second position. For
                                        // example, "ABCDEFGH" becomes "ABCDEF GH" and then "ABC
                                        // DEF GH".
                                        string unityRef = conf_Device.Ref.Insert(6, " ").Insert(3, " ");
                                        IUnityProduct unityProduct = _UnityDriver.GetProductFromUnityReference(unityRef);
                                        // Any exception here, including a product that is not an
                                        // IMXXModule, is swallowed; the device then keeps its
                                        // reference and description unchanged.
                                        product_from_catalog = (IMXXModule)unityProduct.Product;

                                    }
                                    catch
                                    {
                                    }
                                }

                                if (product_from_catalog != null)
                                {
                                    conf_Device.Description = product_from_catalog.ShortDescription;
                                    // The device reference is rewritten to the catalog form,
                                    // replacing the compact or spaced form read from the project
                                    // file.
                                    conf_Device.Ref = product_from_catalog.Reference;
                                    if (conf_Drop.UseRuggedizedHardware)
                                    {
                                        conf_Device.RuggedizedReference = product_from_catalog.RuggedizedReference;
                                    }
                                }
                            }
                        }
                    }
                }

                // res stays false when there is no current control unit, in which case nothing is
                // written.
                bool res = false;

                ConfigurationModelV3 configModel = new ConfigurationModelV3(null);
                // Only the V3 form of the edited project configuration flows into the merges
                // below; the loaded models themselves are not saved.
                configModel.Conf = configModel.Convert_V2ToV3(conf_V2_from_unity);

                if (CurrentControlUnit != null)
                {
                    // The configuration from before the merge is kept, because the accessory and
                    // network-bus merges compare it with the newly built one. The three merge
                    // calls must run in this order, each one taking the previous result.
                    ConfigurationV3 original_configuration = (ConfigurationV3)CurrentControlUnit.OldConfiguration;
                    // When no topology has been generated yet, an empty ControlUnitDataModel is
                    // passed instead of null.
                    CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitFormat(configModel.Conf, CurrentControlUnit.LastGeneratedTopology != null ? (ControlUnitDataModel)CurrentControlUnit.LastGeneratedTopology : new ControlUnitDataModel(), true);
                    CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitForModuleAccessories(original_configuration, CurrentControlUnit.OldConfiguration as ConfigurationV3);
                    CurrentControlUnit.OldConfiguration = MergeOldConfigurationWithNewControlUnitForNetworkBus(original_configuration, CurrentControlUnit.OldConfiguration as ConfigurationV3);

                    // Without a CPU reference in the merged configuration, the hot-standby rack
                    // duplication is skipped and the configuration is saved as it is.
                    string cpuReference = FindCpuReferenceFromConfiguration(CurrentControlUnit.OldConfiguration);
                    if (cpuReference != null)
                    {
                        IMXXModule cpuProduct = paCCatalog.GetProductFromReference<IMXXModule>(cpuReference);

                        bool isHotStandBy = cpuProduct.GetPropertyValue<bool>("IsHotStandby");
                        if (isHotStandBy)
                        {
                            // The loops pick out the first rack of the first drop of the first bus
                            // and copy it into a new rack with Num and Pos "1". The break leaves
                            // only the rack loop, but the identity test cannot match again in
                            // later drops or buses.
                            IConfDrop selectedDrop = null;
                            Conf_Rack newConfRack = new Conf_Rack();
                            foreach (IConfBus conf_bus in CurrentControlUnit.OldConfiguration.Bus)
                            {
                                foreach (IConfDrop conf_drop in ((IConfBusMxx)conf_bus).Drop)
                                {
                                    foreach (IConfRack conf_rack in conf_drop.Rack)
                                    {
                                        if (conf_bus == CurrentControlUnit.OldConfiguration.Bus.FirstOrDefault() && conf_drop == ((IConfBusMxx)conf_bus).Drop.FirstOrDefault() && conf_rack == conf_drop.Rack.FirstOrDefault())
                                        {
                                            selectedDrop = conf_drop;
                                            newConfRack.Num = "1";
                                            newConfRack.Size = conf_rack.Size;
                                            // Accessories are assigned by reference, so the copied
                                            // rack and the original share the same accessory
                                            // object; the same holds for module accessories below.
                                            newConfRack.Accessories = conf_rack.Accessories;
                                            newConfRack.Description = conf_rack.Description;
                                            newConfRack.IsSelected = conf_rack.IsSelected;
                                            newConfRack.Pos = "1";
                                            newConfRack.Ref = conf_rack.Ref;
                                            newConfRack.RuggedizedReference = conf_rack.RuggedizedReference;
                                            ((IConfRackV3)newConfRack).Module = new List<IConfModule>();
                                            // Each module is rebuilt as a new Conf_Module from
                                            // selected fields, so later changes to the copied
                                            // rack's module list leave the original rack's modules
                                            // unaffected.
                                            foreach (Conf_Module module in ((IConfRackV3)conf_rack).Module.Select(module => new Conf_Module
                                            {
                                                Ref = module.Ref,
                                                Size = module.Size,
                                                RuggedizedReference = module.RuggedizedReference,
                                                Accessories = module.Accessories,
                                                Description = module.Description,
                                                IsSelected = module.IsSelected,
                                                Pos = module.Pos
                                            }))
                                            {
                                                ((IConfRackV3)newConfRack).Module.Add(module);
                                            }

                                            break;
                                        }
                                    }
                                }
                            }

                            // The new rack is added only after the loops finish, so the Rack
                            // collection being enumerated is not changed during iteration.
                            if (selectedDrop != null)
                                selectedDrop.Rack.Add(newConfRack);
                        }
                    }
                    // The merged configuration is written over the project file, not over the
                    // builder's generated file.
                    res = SaveControlUnit(unityProjectFile, CurrentControlUnit.OldConfiguration);
                }

                return res;


            }


            // Reached only when the project file does not exist, because the builder file was
            // created above if it was missing.
            return false;

        }

    }
}
