/*
 * Holds a control unit's configuration: its name, areas, buses, named string properties and items.
 * It also checks a planned rack layout against limits read from module properties. The checks walk
 * each area's drops, each drop's racks and each rack's module packages. Most compare a count with
 * an integer property of the CPU, or of the drop adapter found on the drop's first rack. Each
 * returns a good or bad operation result whose message names the area and usually the limit. Buses
 * are kept in two list views, one typed by interface for code and one concrete for XML, reconciled
 * lazily whenever either is read. The Raise methods log generation problems as warnings or raise a
 * bad result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    /// <summary>
    /// Data to represent the control unit in the data model.
    /// </summary>
    public class ControlUnitDataModel : DataModelBase, IControlUnit
    {
        /// <summary>
        /// Live bus list used by code. BusListDataModel and SerializedBusList both read and replace
        /// it, after first merging in any list last handed out through SerializedBusList.
        /// </summary>
        private List<IBus> _BusListDataModel;

        /// <summary>
        /// Initializes a new <see cref="ControlUnitDataModel" /> instance.
        /// </summary>
        public ControlUnitDataModel()
        {
            // Only the area and bus lists are created here. PropertyList and Items start null,
            // which is why GetPropertyValue checks PropertyList for null.
            PartialAreaListDataModel = new List<IArea>();
            BusListDataModel = new List<IBus>();
        }

        #region IControlUnit Membres

        private String _Name;

        /// <summary>
        /// Written as an XML attribute rather than an element.
        /// </summary>
        [XmlAttribute]
        public String Name
        {
            get { return _Name; }
            set { _Name = (value); }
        }

        private IControlUnitConfiguration _AutomaticConfiguration;

        [XmlIgnore]
        public IControlUnitConfiguration AutomaticConfiguration
        {
            get { return _AutomaticConfiguration; }
            set { _AutomaticConfiguration = (value); }
        }

        private IControlUnitTopology _LastGeneratedTopology;

        [XmlIgnore]
        public IControlUnitTopology LastGeneratedTopology
        {
            get { return _LastGeneratedTopology; }
            set { _LastGeneratedTopology = (value); }
        }

        private List<IArea> _PartialAreaListDataModel;

        [XmlIgnore]
        public List<IArea> PartialAreaListDataModel
        {
            get { return _PartialAreaListDataModel; }
            set { _PartialAreaListDataModel = (value); }
        }

        /// <summary>
        /// Holds the list last returned by SerializedBusList, so that changes made to it after the
        /// getter returns can be copied into _BusListDataModel on the next sync. It is null when
        /// there is nothing pending.
        /// </summary>
        private List<BusDataModel> _SerializedBusList;

        [XmlIgnore]
        public List<IBus> BusListDataModel { get { SyncSerializedBusList(); return _BusListDataModel; } set { _SerializedBusList = null; _BusListDataModel = value; } }
        /// <summary>
        /// The getter hands out a fresh concrete copy of the bus list and keeps a reference to it,
        /// so items added to that copy later still reach BusListDataModel. The cast requires every
        /// bus to be a BusDataModel. The setter replaces the live list with an interface-typed copy
        /// of the given one.
        /// </summary>
        [XmlArray(ElementName = "Buses")]
        public List<BusDataModel> SerializedBusList { get { SyncSerializedBusList(); _SerializedBusList = _BusListDataModel.Cast<BusDataModel>().ToList(); return _SerializedBusList; } set { _SerializedBusList = null; _BusListDataModel = value.Cast<IBus>().ToList(); } }

        private void SyncSerializedBusList()
        {
            // The pending list is copied in only when the live list is missing or differs from it
            // item by item. With two identical lists it is simply discarded.
            if (_SerializedBusList != null && (_BusListDataModel == null || !_SerializedBusList.Cast<IBus>().SequenceEqual(_BusListDataModel)))
                _BusListDataModel = _SerializedBusList.Cast<IBus>().ToList();

            // Cleared in every case, so each handed-out list is merged at most once.
            _SerializedBusList = null;
        }

        private List<IProperty> _PropertyList;

        [XmlIgnore]
        public List<IProperty> PropertyList
        {
            get { return _PropertyList; }
            set { _PropertyList = (value); }
        }

        /// <summary>
        /// Gets the value of the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The value of the propertyor <c>null</c>.</returns>
        public string GetPropertyValue(string propertyName)
        {
            if (PropertyList == null)
                return null;

            // The property is matched by its name; the first match wins and the comparison is
            // case-sensitive.
            var property = PropertyList.FirstOrDefault(candidate => candidate.Name.Equals(propertyName));

            if (property == null)
                return null;

            return property.Value;
        }

        /// <summary>
        /// Gets the value of the specified property, typed.
        /// </summary>
        /// <typeparam name="TType">The desired type.</typeparam>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The value associated with the property or the default type value.</returns>
        public TType GetPropertyValue<TType>(string propertyName)
        {
            // Parsing starts from the raw string. A missing property list or an unknown name gives
            // null here, and so the type's default.
            string sv = GetPropertyValue(propertyName);

            if (sv == null)
                return default(TType);

            {
                // Only string, Int32 and Boolean are converted. Any other type, or text that fails
                // to parse, falls through to default(TType). For example, "42" read as Int32 gives
                // 42, while "abc" gives 0. Each value goes through dynamic because a concrete type
                // cannot be cast straight to the type parameter.
                if (typeof(TType) == typeof(string))
                {
                    return (TType)(dynamic)sv;
                }
            }
            {
                if (typeof(TType) == typeof(Int32))
                {
                    Int32 result = 0;

                    if (Int32.TryParse(sv, out result))
                        return (TType)(dynamic)result;
                }
            }
            {
                if (typeof(TType) == typeof(Boolean))
                {
                    Boolean result = false;

                    // Boolean.TryParse accepts "true" and "false" in any letter case.
                    if (Boolean.TryParse(sv, out result))
                        return (TType)(dynamic)result;
                }
            }

            return default(TType);
        }

        private ILegacyConfiguration _OldConfiguration;

        public ILegacyConfiguration OldConfiguration
        {
            get { return _OldConfiguration; }
            set { _OldConfiguration = (value); }
        }

        private List<IItem> _Items;

        [XmlIgnore]
        public List<IItem> Items
        {
            get { return _Items; }
            set { _Items = (value); }
        }

        #endregion

        #region IItemGroup Membres

        /// <summary>
        /// Exposes the areas as item groups. The getter builds a new list on every call, so changes
        /// to the returned list are not kept, and anything assigned is discarded.
        /// </summary>
        [XmlIgnore]
        public List<IItemGroup> ItemGroups
        {
            get
            {
                List<IItemGroup> itemGroups = new List<IItemGroup>();

                itemGroups.AddRange(PartialAreaListDataModel);

                return itemGroups;
            }
            set
            {
                // We ignore settings
            }
        }
        #endregion

        /// <summary>
        /// Validate that the number of racks would be compatible with the CPU (to notify for manual correction).
        /// </summary>
        /// <param name="cpu">The CPU to use to determine the acceptable numbser of racks (should be a standalone CPU).</param>
        /// <param name="area">The area to validate the rack count.</param>
        /// <returns>The operation result.</returns>
        public IOperationResult IsNumberOfRackTooHigh(IMXXModule cpu, IArea area)
        {
            Int32 rackCount = 0;
            Int32 craMaxRack = 0;
            IDropArea dropArea = area as IDropArea;

            // Only local and remote areas are checked; any other area passes unchecked.
            if (!(area is ILocalArea || area is IRemoteArea))
                return OperationResult.GetGoodOperationResult();

            dropArea = (IDropArea)area;

            // The first drop sets the count for the local check, so the area must have at least
            // one drop.
            rackCount = dropArea.DropList[0].RackList.Count;

            // For local cpu, number of rack should be less than total rack allowed.
            // For remote cpu, each craMax should be lower than number of rack per drop.

            if (area is ILocalArea && cpu != null)
            {
                // A CPU without this property gives a limit of 0, so any rack fails. With a null
                // CPU, a local area goes on to the adapter check below.
                Int32 maxRacks = cpu.GetPropertyValue<Int32>("MaxRackExtensions");

                return rackCount > maxRacks ? OperationResult.GetBadOperationResult(string.Format("In area {0}, the number of rack is too important for selected CPU (max {1}) !", area.Name, maxRacks)) : OperationResult.GetGoodOperationResult();
            }

            // The Select chain is lazy and Any pulls one drop at a time through it. That is why
            // rackCount and craMaxRack hold the current drop's values when compared, and why the
            // message shows the limit of the first failing drop. Example: a drop with 3 racks
            // whose adapter allows 2 fails, since 3 > 2. Each drop must have at least one rack.
            return dropArea.DropList.Select(drop =>
                        {
                            rackCount = drop.RackList.Count;

                            return drop.RackList[0];
                        }).Select(firstRack => firstRack.AssociatedModulePool.ModulePackageList.FirstOrDefault(mod => mod.Module.Type == "RIO_DROP_ADAPTOR_MODULE"))
                        .Select(cra =>
                        {
                            if (cra != null)
                                craMaxRack = cra.Module.GetPropertyValue<Int32>("MaxRackExtensions");

                            return rackCount > craMaxRack;
                        }).Any(bad => bad) ? OperationResult.GetBadOperationResult(string.Format("In area {0}, the number of rack is too important for selected CRA (max {1}) !", area.Name, craMaxRack)) : OperationResult.GetGoodOperationResult();
        }

        public IOperationResult IsThereAnyModulesOnNonMatchingRacks(IMXXModule cpu, IArea area)
        {
            string module = string.Empty;
            IDropArea dropArea = area as IDropArea;

            // The area must be a drop area. All stops at the first module whose allowed racks lack
            // the needed kind, so module holds that module's reference for the message.
            bool isOperationSuccess = dropArea.DropList.All(d => d.RackList.All(r =>
            {
                return r.AssociatedModulePool.ModulePackageList.All(m =>
                {
                    // Builds the rack kind from the area type and the rack's position in its drop.
                    // For example, the first rack of a local drop gives "LocalMain" and any later
                    // rack of a remote drop gives "RemoteExtended".
                    string rackType = String.Format("{0}{1}", area is ILocalArea ? "Local" : "Remote", d.RackList.IndexOf(r) == 0 ? "Main" : "Extended");

                    bool isAccepted = ((IMXXModule)m.Module).AllowedRack.Contains(rackType);

                    if (isAccepted)
                        return true;
                    else
                    {
                        module = m.Module.Reference;
                        return false;
                    }
                });
            }));

            return isOperationSuccess ? OperationResult.GetGoodOperationResult() : OperationResult.GetBadOperationResult(String.Format("Some modules could not be placed on their appropriate rack. Lower quantity of the following module {0} or increase size of racks.", module));
        }

        public IOperationResult IsThereAnyEthernetModulesOnNonEthernetRacks(IArea area)
        {
            // We keep track of faulty module
            string module = string.Empty;
            IDropArea dropArea = area as IDropArea;

            bool hasFaultyModule = dropArea.DropList.Any(d => d.RackList.Any(r =>
            {
                // The first rack of each drop is never flagged. Only extension racks are checked
                // for modules that require an Ethernet rack.
                if (d.RackList.IndexOf(r) == 0)
                    return false;

                // Any stops at the first such module, so the message names only that one module.
                return r.AssociatedModulePool.ModulePackageList.Any(m =>
                {
                    if (((IMXXModule)m.Module).RequiresEthernetRack == false)
                        return false;

                    module = m.Module.Reference;
                    return true;
                });
            }));

            return hasFaultyModule ? OperationResult.GetBadOperationResult(String.Format("Number of Ethernet modules too high. Lower quantity of the following module {0}.", module)) : OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Validate that the number of drop does not exceed the CPU's maximum capacity.
        /// </summary>
        /// <param name="cpu">The CPU to use to determine the acceptable numbser of drops (should be a standalone CPU).</param>
        /// <param name="minimumDropNumberRequired">The minimum drop number quantity required.</param>
        /// <returns>The operation result.</returns>
        public IOperationResult IsNumberOfDropsTooHigh(IMXXModule cpu, Int32 minimumDropNumberRequired = 0)
        {
            // With no areas the check passes without reading the CPU. Otherwise the CPU must not
            // be null.
            if (PartialAreaListDataModel.Count == 0)
                return OperationResult.GetGoodOperationResult();

            // Only remote areas count. For example, remote areas with 3 and 4 drops give 7;
            // against a MaxRemoteDrop of 6 the check fails.
            Int32 dropCount = PartialAreaListDataModel.Sum(a =>
            {
                if (!(a is IRemoteArea))
                    return 0;

                IRemoteArea remoteArea = (IRemoteArea)a;

                return remoteArea.DropList.Count;
            });

            Int32 maxRemoteDrops = cpu.GetPropertyValue<Int32>("MaxRemoteDrop");

            return dropCount > maxRemoteDrops ? OperationResult.GetBadOperationResult(string.Format("The number of drop too important for selected CPU (max {0}) !", maxRemoteDrops)) : OperationResult.GetGoodOperationResult();
        }

        public IOperationResult IsNumberOfChannelsForDropTooHigh(IMXXModule localTreatmentUnit, IDrop drop, string moduleType)
        {
            // Only digital and analog module types have channel limits; every other type passes.
            if (moduleType != "DIGITAL_MODULE" & moduleType != "ANALOGIC_MODULE")
                return OperationResult.GetGoodOperationResult();

            string sIssue = string.Empty;
            string sMaxType = moduleType == "DIGITAL_MODULE" ? "MaxDigitalIO" : "MaxAnalogicIO";
            Boolean predefinedCRA = false;


            // With no unit given, the limit comes from the adapter on the drop's first rack. If
            // there is none, the drop cannot be checked and is reported as an issue rather than
            // passed.
            if (localTreatmentUnit == null)
            {
                var m = drop.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(mod => mod.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
                localTreatmentUnit = m != null ? (IMXXModule)m.Module : null;
                if (localTreatmentUnit == null)
                    predefinedCRA = true;
            }

            int ioCount = GetNumberOfChannelsForDrop(drop, moduleType);

            if (localTreatmentUnit != null)
            {
                // A missing limit property reads as 0, so any channel fails.
                Int32 maxIO = localTreatmentUnit.GetPropertyValue<Int32>(sMaxType);

                if (ioCount > maxIO)
                    sIssue = string.Format("In area {0}, the number of {1} channels is too important for the selected {2} (Current {3} / Max {4}) !", drop.AreaName, moduleType == "DIGITAL_MODULE" ? "digital" : "analogic",
                        localTreatmentUnit.Type == "CPU_MODULE" ? "CPU" : "CRA", ioCount, maxIO);
            }

            if (predefinedCRA)
            {
                sIssue = string.Format("In area {0}, no CRA associated with one drop. Cannot check {1} channels maximum limits !", drop.AreaName, moduleType == "DIGITAL_MODULE" ? "digital" : "analogic");
            }

            return !string.IsNullOrEmpty(sIssue) ? OperationResult.GetBadOperationResult(sIssue) : OperationResult.GetGoodOperationResult();
        }

        public Int32 GetNumberOfChannelsForDrop(IDrop drop, string moduleType)
        {
            Int32 totalIO = 0;

            // Counts channels rather than modules. For example, a package of 3 modules with 16
            // channels each adds 48. Only packages of the requested type are cast to IMXXModule.
            totalIO = drop.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.Sum(m => m.Module.Type == moduleType ? ((IMXXModule)m.Module).ChannelNumber * m.Quantity : 0));

            return totalIO;
        }

        public Int32 GetNumberOfModulesForDrop(IDrop drop, string moduleType)
        {
            // Unlike the channel count, this adds up module quantities only.
            return drop.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.Sum(m => m.Module.Type == moduleType ? m.Quantity : 0));
        }

        public IOperationResult IsNumberOfDigitalChannelsTooHigh(IModule localTreatmentUnit, IArea area)
        {
            IDropArea dropArea = area as IDropArea;
            IMXXModule cpu = null;

            if (!(area is ILocalArea || area is IRemoteArea))
                return OperationResult.GetGoodOperationResult();

            dropArea = (IDropArea)area;
            // The unit is cast directly, so it must be an IMXXModule or null.
            cpu = (IMXXModule)localTreatmentUnit;

            // A local area checks each drop against the given CPU. A remote area passes null so
            // each drop uses its own adapter. Where is lazy, so drops after the first failure are
            // not checked, and that failure is returned.
            foreach (IOperationResult result in dropArea.DropList.Select(drop => IsNumberOfChannelsForDropTooHigh(area is ILocalArea ? cpu : null, drop, "DIGITAL_MODULE")).Where(result => !result.IsOperationSuccessful))
                return result;

            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult IsNumberOfAnalogicChannelsTooHigh(IModule localTreatmentUnit, IArea area)
        {
            IDropArea dropArea = area as IDropArea;
            IMXXModule cpu = null;

            if (!(area is ILocalArea || area is IRemoteArea))
                return OperationResult.GetGoodOperationResult();

            dropArea = (IDropArea)area;
            cpu = (IMXXModule)localTreatmentUnit;

            // Same as the digital check, with analog modules.
            foreach (IOperationResult result in dropArea.DropList.Select(drop => IsNumberOfChannelsForDropTooHigh(area is ILocalArea ? cpu : null, drop, "ANALOGIC_MODULE")).Where(result => !result.IsOperationSuccessful))
                return result;

            return OperationResult.GetGoodOperationResult();
        }

        public IOperationResult CheckCountExpertModulesByDrop(IDrop drop, Int32 count, string maxPropertyName, string issue, IMXXModule cpu = null)
        {
            // With no module given, the limit comes from a CPU or adapter on the drop's first
            // rack. A drop with neither passes.
            if (cpu == null)
            {
                IModulePackage cpuPackage = drop.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(m => m.Module.Type == "CPU_MODULE" || m.Module.Type == "RIO_DROP_ADAPTOR_MODULE");

                if (cpuPackage == null)
                    return OperationResult.GetGoodOperationResult();

                cpu = (IMXXModule)(cpuPackage.Module);
            }

            // The issue text is a format string: {0} receives the drop's area name and {1} the
            // limit. A missing property gives a limit of 0.
            Int32 max = cpu.GetPropertyValue<Int32>(maxPropertyName);
            return (count > max) ? OperationResult.GetBadOperationResult(string.Format(issue, drop.AreaName, max)) : OperationResult.GetGoodOperationResult();
        }

        private IOperationResult GetCountExpertModulesByArea(IMXXModule ncCpu, IDropArea area, string sModuleType, string maxPropertyName, string issue)
        {
            IOperationResult opResult = OperationResult.GetGoodOperationResult();

            // This sum does two jobs: it totals the module count for the whole area and, in remote
            // areas, checks each drop's total against its drop's adapter.
            Int32 iCount = area.DropList.Sum(d =>
            {

                // Every module on the first rack is cast to IMXXModule before its type is
                // compared.
                var craPackage = d.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(m => ((IMXXModule)m.Module).Type == "RIO_DROP_ADAPTOR_MODULE");

                Int32 iTotal = d.RackList.Sum(r =>
                {
                    Int32 iRackTotal = r.AssociatedModulePool.ModulePackageList.Sum(m => m.Module.Type == sModuleType ? m.Quantity : 0);

                    return iRackTotal;
                });

                // In remote mode each drop's total is checked against the limit, and the last
                // failure found overwrites any earlier one.
                if (ncCpu == null && craPackage != null)
                {
                    IOperationResult dropResult = CheckCountExpertModulesByDrop(d, iTotal, maxPropertyName, issue, (IMXXModule)(craPackage.Module));

                    if (!dropResult.IsOperationSuccessful)
                        opResult = dropResult;
                }

                return iTotal;
            });

            // In remote mode a drop without an adapter is never checked, and the area total is
            // unused.
            if (ncCpu == null)
                return opResult;

            // In local mode the whole area's total is checked against the CPU, and the first drop
            // supplies the area name. For example, drops holding 2 and 3 modules give 5, which
            // fails against a limit of 4.
            return CheckCountExpertModulesByDrop(area.DropList[0], iCount, maxPropertyName, issue, ncCpu);
        }

        public IOperationResult IsNumberOfExpertModulesTooHigh(IModule localTreatmentUnit, IArea area)
        {
            if (!(area is ILocalArea || area is IRemoteArea))
                return OperationResult.GetGoodOperationResult();

            // Passing a null unit selects the per-drop adapter mode for every area kind. Unlike
            // the channel checks, the area type does not pick the mode here.
            IDropArea dropArea = (IDropArea)area;
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;
            IOperationResult result = null;

            // The six module families are checked in this fixed order, and the first failure is
            // returned. Later families are then not checked.
            result = GetCountExpertModulesByArea(cpu, dropArea, "ETHERNET_COMMUNICATION_MODULE", "MaxEthernetModules",
                "In area {0}, the number of Ethernet modules (BMX NOC/NOE) is too important for the selected CPU (Max {1})! ");

            if (!result.IsOperationSuccessful)
                return result;

            result = GetCountExpertModulesByArea(cpu, dropArea, "MODBUS_GATEWAY_COMMUNICATION_MODULE", "MaxSerialModules",
                "In area {0}, the number of serial modules (BMX NOM) too important for the selected CPU (Max {1}) !");

            if (!result.IsOperationSuccessful)
                return result;

            result = GetCountExpertModulesByArea(cpu, dropArea, "COUNTING_MODULE", "MaxCountingModules",
                "In area {0}, the number of counting modules (BMX EHC) too important for the selected CPU (Max {1}) !");

            if (!result.IsOperationSuccessful)
                return result;

            result = GetCountExpertModulesByArea(cpu, dropArea, "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE", "MaxRTUModules",
                "In area {0}, the number of RTU modules (BMX NOR) too important for the selected CPU (Max {1}) !");

            if (!result.IsOperationSuccessful)
                return result;

            result = GetCountExpertModulesByArea(cpu, dropArea, "ASI_COMMUNICATION_MODULE", "MaxInRackASIModules",
                "In area {0}, the number of ASI modules too important for the selected CPU / CRA (Max {1}) !");

            if (!result.IsOperationSuccessful)
                return result;

            result = GetCountExpertModulesByArea(cpu, dropArea, "CANOPEN_COMMUNICATION_MODULE", "MaxWeightingModules",
                "In area {0}, the number of weighting modules is too important for the selected CPU / CRA (Max {1}) !");

            if (!result.IsOperationSuccessful)
                return result;

            return OperationResult.GetGoodOperationResult();
        }

        public void RaiseModuleNotGenerated(IArea area, IModulePackage module)
        {
            string issue = string.Format("In area {0}, the module {1} could not be generated (Missing module count = {2}). Consider changing Ethernet module number or rack size or spare slot number.", area.Name, module.Reference, module.Quantity);

            // Unlike the other Raise methods, this one raises a bad operation result instead of
            // writing a warning to the logger.
            OperationResult.GetBadOperationResult(issue).Raise();
        }

        public void RaiseSpareSlotTooHigh(IArea area, Int32 spareSlotCount, Int32 maxSpareSlotCount)
        {
            string issue = string.Format("In area {0}, the required spare slot quantity per rack ({1}) is greater than the maximum allowed value ({2}). Ignoring.", area.Name, spareSlotCount, maxSpareSlotCount);

            ApplicationContext.Logger.Warning(issue, true);
        }

        public void RaisePowerSupplyTooWeak(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false)
        {
            string issue = string.Format("In area {0}, the power supply {1} is too weak.", area.Name, module.Reference);

            // The replacement is named only when a replacing module is given and replaced is true.
            if (replacingModule != null && replaced == true)
            {
                issue = string.Format("{0} Replaced with {1}.", issue, replacingModule.Reference);
            }

            ApplicationContext.Logger.Warning(issue, true);
        }

        public void RaiseNoPowerSupplyIsPowerfullEnough(IArea area, IMXXModule module, Int32 percentageOn3_3V, Int32 percentageOn24V)
        {
            string issue = string.Format("In area {0}, the power supply {1} is not powerful enough (3.3V: {2}% - 24VR {3}%). Consider using an external power supply.", area.Name, module.Reference, percentageOn3_3V, percentageOn24V);

            ApplicationContext.Logger.Warning(issue, true);
        }

        /// <summary>
        /// Raises the power supply may be too weak.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <param name="module">The module.</param>
        /// <param name="percentageOn3_3V">The percentage on3_3 v.</param>
        /// <param name="percentageOn24V">The percentage on24 v.</param>
        public void RaisePowerSupplyMayBeTooWeak(IArea area, IMXXModule module, Int32 percentageOn3_3V, Int32 percentageOn24V)
        {
            string issue = string.Format("In area {0}, the power supply {1} may not be powerful enough in case of future extensions (3.3V: {2}% - 24VR {3}%).", area.Name, module.Reference, percentageOn3_3V, percentageOn24V);

            ApplicationContext.Logger.Warning(issue, true);
        }

        public void RaisePerformanceCraUpgrade(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false)
        {
            string issue = string.Format("In area {0}, the CRA {1} is not powerful enough.", area.Name, module.Reference);

            if (replacingModule != null && replaced == true)
            {
                issue = string.Format("{0} Replaced with {1}.", issue, replacingModule.Reference);
            }

            // Passes false as the logger's second argument, where the other warnings pass true.
            ApplicationContext.Logger.Warning(issue, false);
        }

        public void RaiseEthernetRackUpgrade(IArea area, IRack rack, IRack replacingRack = null, bool replaced = false)
        {
            string issue = string.Format("In area {0}, the rack {1} does not support Ethernet.", area.Name, rack.Reference);

            // As with modules, the replacing rack is named only when it is given and replaced is
            // true.
            if (replacingRack != null && replaced == true)
            {
                issue = string.Format("{0} Replaced with {1}.", issue, replacingRack.Reference);
            }

            ApplicationContext.Logger.Warning(issue, true);
        }
    }
}
