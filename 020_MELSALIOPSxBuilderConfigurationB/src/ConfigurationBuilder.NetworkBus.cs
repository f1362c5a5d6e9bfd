/*
 * Exposes the builder's network-bus operations. Each public method hands one change (rename, add,
 * delete, device list, bus master, infrastructure profile) to BusModel, BusConfigurationModel or
 * ProfileListModel and turns the bool outcome into an IBusValidationError; after a successful
 * device-list or bus-master change it re-runs a device-count check. NetworkBusList hands out the
 * live bus list of ControlUnitDataModel.NetworkBus. A private pass walks every bus, drop, rack and
 * module of ControlUnitDataModel.Bus and fills _dictionaryBusMasterBus with one key per bus-master
 * position and bus type, mapped to the matching network bus or to null.
 * ResetBusMasterModulesFromCurrentConfiguration empties that dictionary, so calling it first makes
 * the pass rebuild every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using System.Linq.Expressions;
using System.ComponentModel;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Reflection;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using System.Text.RegularExpressions;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    public partial class ConfigurationBuilder : IConfigurationBuilder, IEventPublisher
    {
        #region IConfigurationBuilder

        int GetIslandModuleNumber(Conf_Island island)
        {
            return 1;
        }

        float GetSegmentLength(Conf_Segment segment)
        {
            return 0;
        }

        #endregion
        #region Network Bus

        #region Event
        /// <summary>
        /// Raised with this builder as sender and the affected bus as argument.
        /// </summary>
        public event EventHandler<IConfNetworkBus> BusPropertyChanged;
        protected void OnBusPropertyChanged(IConfNetworkBus bus)
        {
            // The null test stops a NullReferenceException when nothing is subscribed; with no
            // subscriber the call does nothing.
            if (BusPropertyChanged != null)
                BusPropertyChanged(this, bus);
        }
        #endregion

        /// <summary>
        /// Re-associates a bus master by name. On success the caller receives the device-count
        /// check for this bus name, run over the whole NetworkBus list, rather than a plain success
        /// object.
        /// </summary>
        public IBusValidationError UpdateAssociatedBusMasterToGateway(IConfNetworkBus bus, string newBusMasterName)
        {           
            if (BusModel.UpdateAssociatedBusMasterToGateway(bus, newBusMasterName))
            {                
                return BusConfigurationModel.ValidateDeviceCountNetworkBus(ControlUnitDataModel.NetworkBus, bus.Name);
            }
            else
            {
                // On failure a fresh error object is built with Result false and a single message
                // naming the bus, so the caller can tell a failed update from a failed count
                // check.
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happened when renaming Ethernet bus " + bus.Name + " in a gateway.");
                return validationError;
            }
        }

        /// <summary>
        /// Returns true when the name holds no character outside the allowed class of slash, word
        /// characters, whitespace and the listed punctuation. For example "Bus_1" passes, while
        /// "Bus@1" fails because '@' matches the negated class. An empty string has nothing to
        /// match, so it counts as well formed.
        /// </summary>
        public bool CheckNameWellFormness(string name)
        {
            Regex regex = new Regex("[^\\/\\w\\s-_;,.#]+");
            return !regex.IsMatch(name);
        }

        /// <summary>
        /// The name check runs before the model is touched, so a rejected name leaves the bus list
        /// unchanged and returns false without a message.
        /// </summary>
        public bool RenameBus(IConfListNetworkBus busList, IConfNetworkBus bus, string newName)
        {
            if (!CheckNameWellFormness(newName))
                return false;

            return BusConfigurationModel.RenameBus(busList, bus, newName);
        }

        /// <summary>
        /// Unlike the device and master updates, a successful add returns Result true straight away
        /// and runs no device-count check.
        /// </summary>
        public IBusValidationError AddNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus)
        {
            if (BusConfigurationModel.AddNetworkBus(busList, bus))
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = true;
                return validationError;
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happened when adding network bus: " + bus.Name + ".");
                return validationError;
            }
        }

        /// <summary>
        /// A successful delete also returns Result true without any further validation. A failure
        /// carries one message with the bus name.
        /// </summary>
        public IBusValidationError DeleteNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus)
        {
            if (BusConfigurationModel.DeleteNetworkBus(busList, bus))
            { return new BusValidationError() { Result = true }; }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happened when removing network bus: " + bus.Name + ".");
                return validationError;
            }
        }
        /// <summary>
        /// The device is added through ProfileListModel. The resulting device count is then
        /// validated against the whole NetworkBus list for this bus name.
        /// </summary>
        public IBusValidationError AddDeviceToBus(IConfNetworkBus bus, IConfPackage package)
        {
            if (ProfileListModel.AddDeviceToBus(bus, package))
            {                
                return BusConfigurationModel.ValidateDeviceCountNetworkBus(ControlUnitDataModel.NetworkBus, bus.Name);
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happen on adding operation of profile: " + package.ProfileName + ".");
                return validationError;
            }
        }
        /// <summary>
        /// The removal mirrors AddDeviceToBus: ProfileListModel does the change and the
        /// device-count check supplies the result.
        /// </summary>
        public IBusValidationError RemoveDeviceFromBus(IConfNetworkBus bus, IConfPackage package)
        {
            if (ProfileListModel.RemoveDeviceFromBus(bus, package))
            {                
                return BusConfigurationModel.ValidateDeviceCountNetworkBus(ControlUnitDataModel.NetworkBus, bus.Name);
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happen on removing operation of profile: " + package.ProfileName + ".");
                return validationError;
            }
        }
        /// <summary>
        /// This overload takes a plain List of packages and goes through ProfileListModel. The
        /// IConfPackageList overload below goes through BusModel instead.
        /// </summary>
        public IBusValidationError UpdateDeviceList(IConfNetworkBus bus, List<IConfPackage> packageList)
        {
            if (ProfileListModel.UpdateDeviceListForBus(bus, packageList))
            {                
                return BusConfigurationModel.ValidateDeviceCountNetworkBus(ControlUnitDataModel.NetworkBus, bus.Name);
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happen on updating operation of profile list on network bus: " + bus.Name + ".");
                return validationError;
            }
        }

        /// <summary>
        /// This overload takes an IConfPackageList and goes through BusModel, then runs the same
        /// device-count check as the other list update.
        /// </summary>
        public IBusValidationError UpdateDeviceList(IConfNetworkBus bus, IConfPackageList deviceList)
        {
            if (BusModel.UpdateDeviceList(bus, deviceList))
            {                
                return BusConfigurationModel.ValidateDeviceCountNetworkBus(ControlUnitDataModel.NetworkBus, bus.Name);
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happen on updating operation of profile list on network bus: " + bus.Name + ".");
                return validationError;
            }
        }

        /// <summary>
        /// After BusModel swaps the communication module, the count check runs again, because the
        /// device limits of the bus can depend on its master.
        /// </summary>
        public IBusValidationError UpdateBusMaster(IConfNetworkBus bus, IConfNetworkBusMaster busMaster)
        {
            if (BusModel.UpdateBusMaster(bus, busMaster))
            {                
                return BusConfigurationModel.ValidateDeviceCountNetworkBus(ControlUnitDataModel.NetworkBus, bus.Name);
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Error happened when updating communication module of network bus : " + bus.Name + ".");
                return validationError;
            }
        }

        /// <summary>
        /// On success the result comes from BusModel.ValidateProfileExist for the infra package
        /// under the "Network" category, not from the device-count check.
        /// </summary>
        public IBusValidationError UpdateInfraProfile(IConfNetworkBus bus, IConfPackage infra)
        {
            if (BusModel.UpdateInfraProfile(bus, infra))
            {                
                return BusModel.ValidateProfileExist(infra, "Network");
            }
            else
            {
                IBusValidationError validationError = new BusValidationError();
                validationError.Result = false;
                validationError.AddError("Cant find profile name: " + bus.Name + ".");
                return validationError;
            }
        }

        /// <summary>
        /// Returns the builder's own dictionary instance, not a copy, so callers see and share
        /// every change made by the update and reset passes.
        /// </summary>
        public Dictionary<IConfNetworkBusMaster, IConfNetworkBus> DictionnaryBusMasterBus
        {
            get
            {
                return _dictionaryBusMasterBus;
            }
        }

        public List<IConfNetworkBus> NetworkBusList
        {
            get
            {
                // Returns null when either the control unit or its NetworkBus is missing, so
                // callers must test for null before using the list.
                if (ControlUnitDataModel != null && ControlUnitDataModel.NetworkBus != null)
                {
                    // A missing BusList is replaced by an empty one stored on the model. Later
                    // reads then get the same list, and items added to it land in the
                    // configuration.
                    if (ControlUnitDataModel.NetworkBus.BusList == null)
                        ControlUnitDataModel.NetworkBus.BusList = new List<IConfNetworkBus>();

                    return ControlUnitDataModel.NetworkBus.BusList;
                }
                return null;
            }
        }

        /// <summary>
        /// Builds dictionary keys for bus-master modules found in the current control unit. A
        /// module qualifies only when its Ref appears in _BusMasterModuleListInCatalog. Each
        /// qualifying position is keyed once per bus type and mapped to an existing network bus
        /// when one matches, else to null.
        /// </summary>
        private void UpdateBusMasterModulesFromCurrentControlUnitAndAssociateThemToBus()
        {
            // With no control unit or no buses there is nothing to scan, and the dictionary is
            // left as it is.
            if (ControlUnitDataModel == null ||
                ControlUnitDataModel.Bus == null ||
                ControlUnitDataModel.Bus.Count == 0)
                return;

            foreach (Conf_Bus bus in ControlUnitDataModel.Bus)
            {
                if (bus.Drop != null)
                {
                    foreach (Conf_Drop drop in bus.Drop)
                    {
                        if (drop.Rack != null)
                        {
                            foreach (Conf_Rack rack in drop.Rack)
                            {
                                if (rack.Module != null)
                                {
                                    foreach (Conf_Module module in rack.Module)
                                    {
                                        // A null catalog list makes every module fail this test,
                                        // so no entry is added at all.
                                        if (_BusMasterModuleListInCatalog != null && _BusMasterModuleListInCatalog.Any(mod => mod.Reference == module.Ref))
                                        {
                                            // This duplicate test compares area, bus, drop, rack,
                                            // position and reference but not BusType. Once any key
                                            // exists for a module position, the module is skipped
                                            // entirely. An empty Drop on a key is treated as drop
                                            // "0".
                                            if (!_dictionaryBusMasterBus.Keys.Any(k => k.ModuleReference == module.Ref &&
                                                                                        k.Bus == bus.Num &&
                                                                                     (string.IsNullOrEmpty(k.Drop) ? "0" == drop.Num : k.Drop == drop.Num) &&
                                                                                      k.Rack == rack.Num &&
                                                                                      k.Pos == module.Pos &&
                                                                                      k.AreaName == drop.AreaName))
                                            {
                                                // Any exception while building one module's entries
                                                // is caught below, so the scan moves on to the next
                                                // module. Entries already written for that module
                                                // stay in place.
                                                try
                                                {
                                                    var tabType = new List<Interface.Plant.Enum.BusTypeEnum>();
                                                    var communicationModule = _BusMasterModuleListInCatalog.FirstOrDefault(mod => mod.Reference == module.Ref);
                                                    // The first bus type is Ethernet for an
                                                    // ETHERNET_COMMUNICATION_MODULE, or for a CPU_MODULE
                                                    // whose IsIOScanning property is "yes"; every other
                                                    // catalog module gets Uni_Telway. For example, a
                                                    // CPU_MODULE with IsIOScanning "no" starts with
                                                    // Uni_Telway.
                                                    tabType.Add((communicationModule.Type == "ETHERNET_COMMUNICATION_MODULE" || communicationModule.Type == "ETHERNET_COMMUNICATION_MODULE" || (communicationModule.Type == "CPU_MODULE" && communicationModule.GetPropertyValue("IsIOScanning") == "yes") ?
                                                                      Interface.Plant.Enum.BusTypeEnum.Ethernet : Interface.Plant.Enum.BusTypeEnum.Uni_Telway));
                                                    // A CPU_MODULE with IsModbus set to "yes" also gets
                                                    // a Uni_Telway entry if it has none, so one module can
                                                    // produce two dictionary keys, one per bus type. If
                                                    // it is also I/O scanning it holds both an EtherNet
                                                    // and a Uni_Telway key.
                                                    if (communicationModule.Type == "CPU_MODULE" && communicationModule.GetPropertyValue("IsModbus") == "yes" && !tabType.Contains(Interface.Plant.Enum.BusTypeEnum.Uni_Telway))
                                                    {
                                                        tabType.Add(Interface.Plant.Enum.BusTypeEnum.Uni_Telway);
                                                    }

                                                    // For a CPU_MODULE with IsIOScanning "yes" and
                                                    // IsModbus "yes", this loop runs twice, once for
                                                    // Ethernet and once for Uni_Telway. With
                                                    // IsIOScanning "no", it runs once.
                                                    foreach (var busType in tabType)
                                                    {
                                                        // A network bus matches when its BusMaster sits at
                                                        // the same area, bus, drop, rack and position, with
                                                        // the same module reference and the same bus type.
                                                        // As in the key test, an empty master Drop matches
                                                        // drop "0".
                                                        if (NetworkBusList != null && NetworkBusList.Any(b =>
                                                                                                                b.BusMaster.AreaName == drop.AreaName &&
                                                                                                                b.BusMaster.Bus == bus.Num &&
                                                                                                               (string.IsNullOrEmpty(b.BusMaster.Drop) ? "0" == drop.Num : b.BusMaster.Drop == drop.Num) &&
                                                                                                                b.BusMaster.Rack == rack.Num &&
                                                                                                                b.BusMaster.Pos == module.Pos &&
                                                                                                                b.BusMaster.ModuleReference == module.Ref &&
                                                                                                                b.BusMaster.BusType == busType))
                                                        {
                                                            // The predicate repeats the one in Any just above,
                                                            // so busFinded is not null on this branch.
                                                            var busFinded = NetworkBusList.FirstOrDefault(b =>
                                                                                                            b.BusMaster.AreaName == drop.AreaName &&
                                                                                                            b.BusMaster.Bus == bus.Num &&
                                                                                                            (string.IsNullOrEmpty(b.BusMaster.Drop) ? "0" == drop.Num : b.BusMaster.Drop == drop.Num) &&
                                                                                                            b.BusMaster.Rack == rack.Num &&
                                                                                                            b.BusMaster.Pos == module.Pos &&
                                                                                                            b.BusMaster.ModuleReference == module.Ref &&
                                                                                                            b.BusMaster.BusType == busType);
                                                            // The bus's own BusMaster object becomes the key.
                                                            // The indexer overwrites an earlier entry under that
                                                            // same key instead of throwing, as Add would.
                                                            _dictionaryBusMasterBus[busFinded.BusMaster] = busFinded;
                                                        }
                                                        else
                                                            _dictionaryBusMasterBus[new Conf_NetworkBusMaster(false)
                                                            {
                                                                // With no matching bus, a new master built from the
                                                                // scanned position is stored with a null value. Its
                                                                // Drop is the drop's own Num, even when that is "0".
                                                                AreaName = drop.AreaName,
                                                                Bus = bus.Num,
                                                                Drop = drop.Num,
                                                                Rack = rack.Num,
                                                                Pos = module.Pos,
                                                                ModuleReference = module.Ref,
                                                                BusType = busType
                                                            }] = null;
                                                    }

                                                }
                                                catch
                                                {
                                                    // The failure is reported as an INFO-level
                                                    // BuilderEvent with the translated description. Both
                                                    // of its condition functions return true, and it has
                                                    // no publisher, root cause or context.
                                                    new BuilderEvent(
                                                            ErrorEnum.ERROR_ID_CANNOT_ADD_BUS_MASTER_IN_DICTIONARY,
                                                            new EventContext()
                                                            {
                                                                ErrorLevel = ErrorLevelEnum.INFO,
                                                                Location = new EventLocation()
                                                                {
                                                                    Publisher = null,
                                                                    Description = EventTranslations_EN.ERROR_ID_CANNOT_ADD_BUS_MASTER_IN_DICTIONARY,
                                                                    RootCause = null
                                                                },
                                                                IsEventOccuring = new EventFunctionTemplate(() =>
                                                                                                        {
                                                                                                            return true;
                                                                                                        }),
                                                                IsThereContextMatch = new EventFunctionTemplate(
                                                                                                        () =>
                                                                                                        {
                                                                                                            return true;
                                                                                                        }),

                                                                Context = null
                                                            },
                                                            null
                                                            ).Raise();

                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Empties the bus-master dictionary. The update pass skips positions that already have a
        /// key, so clearing first lets it rebuild every entry from the current control unit.
        /// </summary>
        private void ResetBusMasterModulesFromCurrentConfiguration()
        {
            _dictionaryBusMasterBus.Clear();
        }
        #endregion

    }
}
