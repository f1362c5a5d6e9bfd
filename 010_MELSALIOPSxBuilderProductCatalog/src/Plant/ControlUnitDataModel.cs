/*
 * Holds the data for one control unit: its comment, its buses, its partial areas, and links to a
 * legacy configuration and to the last generated topology. It also checks module, rack, drop and
 * channel counts against limits read from a CPU or CRA module through GetPropertyValue, and
 * reports problems as messages. The bus list has two views. BusListDataModel is the working list
 * and SerializedBusList is the copy that XML serialization reads and writes, and the two are
 * reconciled lazily by MergeSerializedBusList. The checks return IOperationResult values: a good
 * result, or a bad result carrying a formatted message. The Raise methods build warning or
 * information messages and push them to ApplicationContext.EventManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;
using System.ComponentModel;
using MELSALIO.Common.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    /// <summary>
    /// Serves as both the control unit and its topology. LastGeneratedTopology is another
    /// IControlUnitTopology whose Comment is kept in step with this one.
    /// </summary>
    public class ControlUnitDataModel : Item, IControlUnit, IControlUnitTopology
    {
        /// <summary>
        /// Working bus list. The constructor gives it an empty list, so merging and casting never
        /// start from null unless a caller assigns null.
        /// </summary>
        List<IBus> _busListDataModel;
        /// <summary>
        /// Pending copy handed out by the SerializedBusList getter. While it is non-null, anything
        /// added to it is still to be merged into the working list.
        /// </summary>
        List<BusDataModel> _serializedBusList;
        private string _comment;
        /// <summary>
        /// Set by the Comment setter and never cleared. After that, the getter stops falling back
        /// to the linked configurations, even if the comment was set to null or empty.
        /// </summary>
        private bool _userChangedComment;
        /// <summary>
        /// Both lists start empty, so the count checks can call Sum and Count without null checks.
        /// </summary>
        public ControlUnitDataModel()
        {
            PartialAreaListDataModel = new List<IArea>();
            BusListDataModel = new List<IBus>();
        }

        [XmlAttribute]
        [DefaultValue(null)]
        public string Comment
        {
            get
            {
                // The fallback runs only while no comment is stored and the user never set one.
                // The legacy configuration takes priority over the generated topology.
                if (string.IsNullOrEmpty(_comment) && !_userChangedComment)
                {
                    if (OldConfiguration != null)
                    {
                        // The fetched value is cached in _comment, so later changes to the source
                        // are not seen unless the fetched value was itself empty.
                        _comment = OldConfiguration.Comment;
                    }
                    else if (LastGeneratedTopology != null)
                    {
                        _comment = LastGeneratedTopology.Comment;
                    }
                }
                return _comment;
            }
            set
            {
                // The flag is set before the value is stored, so an empty value stays empty
                // instead of being refilled from a linked configuration.
                _userChangedComment = true;
                _comment = value;
                // The comment is written through to both linked objects so that every view of it
                // shows the same text.
                if (LastGeneratedTopology != null)
                {
                    LastGeneratedTopology.Comment = value;
                }
                if (OldConfiguration != null)
                {
                    OldConfiguration.Comment = value;
                }
            }
        }

        public string Name { get; set; }

        [XmlAttribute]
        public string FileHash { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlIgnore]
        public IControlUnitConfiguration AutomaticConfiguration { get; set; }

        [XmlIgnore]
        public IControlUnitTopology LastGeneratedTopology { get; set; }

        [XmlIgnore]
        public List<IArea> PartialAreaListDataModel { get; set; }

        [XmlIgnore]
        public List<IBus> BusListDataModel
        {
            // Pending serialized buses are merged before the list is returned, so callers always
            // see them.
            get
            {
                MergeSerializedBusList();
                return _busListDataModel;
            }
            set
            {
                // The pending list is dropped here so that buses from an earlier serialization
                // pass are not merged into the newly assigned list.
                _serializedBusList = null;
                _busListDataModel = value;
            }
        }

        /// <summary>
        /// Appends every pending bus that the working list does not already contain, using Contains
        /// and therefore the buses' equality, then clears the pending list so the merge happens
        /// only once. Example: working list [A, B] and pending [A, B, C] give [A, B, C].
        /// </summary>
        private void MergeSerializedBusList()
        {
            if (_serializedBusList == null)
            {
                return;
            }
            foreach (var bus in _serializedBusList)
            {
                // Buses already present are skipped, so merging a copy of the working list adds
                // nothing twice.
                if (!_busListDataModel.Contains(bus))
                {
                    _busListDataModel.Add(bus);
                }
            }
            _serializedBusList = null;
        }

        /// <summary>
        /// Serialization goes through this property. Every bus in the list must be a BusDataModel,
        /// or Cast throws. The getter returns a copy; items added to the returned list are merged
        /// into the bus list on its next access.
        /// </summary>
        [XmlArray("Buses")]
        public List<BusDataModel> SerializedBusList
        {
            get
            {
                // Merging first keeps any items added to the previously returned copy before that
                // copy is replaced by a fresh snapshot.
                MergeSerializedBusList();
                // The snapshot becomes the new pending list, so items a caller adds to the
                // returned list are picked up by the next merge.
                _serializedBusList = _busListDataModel.Cast<BusDataModel>().ToList();
                return _serializedBusList;
            }
            set
            {
                _serializedBusList = null;
                // Replaces the working list with a cast copy of the given list. Enumerable.Cast
                // throws ArgumentNullException if the value is null.
                _busListDataModel = value.Cast<IBus>().ToList();
            }
        }

        public ILegacyConfiguration OldConfiguration { get; set; }

        /// <summary>
        /// Checks rack counts in a local or remote area. In a local area with a CPU, the rack count
        /// of the first drop is compared with the CPU's MaxRackExtensions. Otherwise each drop's
        /// rack count is compared with the MaxRackExtensions of the CRA in that drop's first rack.
        /// </summary>
        public IOperationResult IsNumberOfRackTooHigh(IMXXModule cpu, IArea area)
        {
            // Any other kind of area passes without being checked.
            if (!(area is ILocalArea || area is IRemoteArea))
            {
                return OperationResult.GetGoodOperationResult();
            }
            // Local and remote areas are cast to IDropArea here, so they must implement it.
            IDropArea dropArea = (IDropArea)area;
            // Reads the first drop, so the area needs at least one drop or the indexer throws.
            // Example: 3 racks against a MaxRackExtensions of 4 passes, and 5 racks against 4
            // fails.
            int numberOfRack = dropArea.DropList[0].RackList.Count;
            // A local area with no CPU falls through to the per-drop CRA check below.
            if (area is ILocalArea && cpu != null)
            {
                int maxRackExtensions = cpu.GetPropertyValue<int>("MaxRackExtensions");
                return (numberOfRack <= maxRackExtensions)
                           ? OperationResult.GetGoodOperationResult()
                           : OperationResult.GetBadOperationResult(
                               string.Format(
                                   "In area {0}, the number of rack is too important for selected CPU (max {1}) ! Consider upgrading your CPU.",
                                   area.Name,
                                   maxRackExtensions));
            }

            // Holds the limit of the last CRA found. It goes into the error message, so the
            // message shows the limit of the drop that failed.
            int craMaxRack = 0;

            // The query is lazy and streams one drop at a time. The first Select stores that
            // drop's rack count in numberOfRack just before Any tests the same drop, and Any stops
            // at the first drop over its limit.
            var rackCountExceeded =
                dropArea.DropList
                .Select(drop =>
                {
                    numberOfRack = drop.RackList.Count;
                    return drop.RackList[0];
                })
                .Select(
                    firstRack =>
                    firstRack.AssociatedModulePool.ModulePackageList.FirstOrDefault(
                        mod =>
                        mod.Module.Type == "RIO_DROP_ADAPTOR_MODULE")).Any(cra =>
                        {
                            // A drop without a CRA keeps craMaxRack from the previous drop, or 0
                            // for the first drop. So, for example, a first drop with 2 racks and
                            // no CRA is reported as over a maximum of 0.
                            if (cra != null)
                            {
                                craMaxRack = cra.Module.GetPropertyValue<int>("MaxRackExtensions");
                            }
                            return numberOfRack > craMaxRack;
                        });
            if (!rackCountExceeded)
            {
                return OperationResult.GetGoodOperationResult();
            }

            return
                OperationResult.GetBadOperationResult(string.Format(
                    "In area {0}, the number of rack is too important for selected CRA (max {1}) !",
                    area.Name,
                    craMaxRack));
        }

        /// <summary>
        /// Checks that every placed module may sit on its rack kind, by looking up a generated key
        /// in the module's AllowedRack list. An area with no drops, or with empty racks, passes.
        /// </summary>
        public IOperationResult IsThereAnyModulesOnNonMatchingRacks(IMXXModule cpu, IArea area)
        {
            // The area is cast to IDropArea without a type test, so callers must pass a drop area.
            IDropArea dropArea = (IDropArea)area;

            string moduleReference = string.Empty;
            // All returns false on the first module whose rack kind is not allowed, so "moduleReference"
            // names only that first offending reference.
            bool allModulesAllowed = dropArea.DropList.All(d => d.RackList.All(r => r.AssociatedModulePool.ModulePackageList.All(m =>
                {
                    // The key is "Local" or "Remote" followed by "Main" for the rack at index 0 in
                    // its drop, or "Extended" otherwise. Example: the second rack of a remote drop
                    // gives "RemoteExtended".
                    string rackType = string.Format("{0}{1}", area is ILocalArea ? "Local" : "Remote", d.RackList.IndexOf(r) == 0 ? "Main" : "Extended");
                    // Every module is cast to IMXXModule, so a module of any other type throws
                    // InvalidCastException.
                    var isAllowed = ((IMXXModule)m.Module).AllowedRack.Contains(rackType);
                    if (isAllowed)
                    {
                        return true;
                    }
                    moduleReference = m.Module.Reference;
                    return false;

                })));
            if (!allModulesAllowed)
            {
                return
                    OperationResult.GetBadOperationResult(string.Format(
                        "Some modules could not be placed on their appropriate rack. Lower quantity of the following module {0} or increase size of racks.",
                        moduleReference));
            }

            return
                OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Reports an error when a module that requires an Ethernet rack sits on an extension rack
        /// of any drop. The main rack at index 0 is never tested.
        /// </summary>
        public IOperationResult IsThereAnyEthernetModulesOnNonEthernetRacks(IArea area)
        {
            IDropArea dropArea = (IDropArea)area;

            string moduleReference = string.Empty;
            // Any stops at the first matching module, so moduleReference names only that module.
            bool moduleExceed = dropArea.DropList.Any(d => d.RackList.Any(r => d.RackList.IndexOf(r) != 0 &&  r.AssociatedModulePool.ModulePackageList.Any(m =>
            {
                if (!((IMXXModule)m.Module).RequiresEthernetRack)
                {
                    return false;
                }
                moduleReference = m.Module.Reference;
                return true;
            })));
            if (!moduleExceed)
            {
                return OperationResult.GetGoodOperationResult();
            }
            return
                OperationResult.GetBadOperationResult(string.Format(
                    "Number of Ethernet modules too high. Lower quantity of the following module {0}.",
                    moduleReference));
        }

        /// <summary>
        /// Compares the number of remote drops across all partial areas with the CPU's
        /// MaxRemoteDrop, then checks the requested minimum drop number against the same limit.
        /// </summary>
        public IOperationResult IsNumberOfDropsTooHigh(IMXXModule cpu, int minimumDropNumberRequired = 0)
        {
            // With no areas, the method returns success before the CPU is read and before the
            // minimum is checked.
            if (PartialAreaListDataModel.Count == 0)
            {
                return OperationResult.GetGoodOperationResult();
            }
            // Only remote areas add to the count; local areas and other areas count zero.
            int dropCount = PartialAreaListDataModel.Sum(a =>
            {
                if (a is IRemoteArea)
                {
                    var area = (IRemoteArea)a;
                    return area.DropList.Count;
                }
                return 0;
            });

            // The CPU must be non-null once at least one area exists.
            int maxDrop = cpu.GetPropertyValue<int>("MaxRemoteDrop");

            IOperationResult result = null;

            if (dropCount > maxDrop)
            {
                result = OperationResult.GetBadOperationResult(string.Format("The number of drop is too important for selected CPU (max {0}) !", maxDrop));
            }
            else
            {
                result = OperationResult.GetGoodOperationResult();
            }

            // A minimum at or below the limit leaves the first result unchanged. Example: a limit
            // of 16 with a minimum of 8 returns the drop-count result as it is.
            if (minimumDropNumberRequired <= maxDrop)
            {
                return result;
            }

            // When the minimum is over the limit, a good result becomes bad. A result that is
            // already bad keeps its message and gains this error as an extra event. Example: 20
            // drops, a limit of 16 and a minimum of 32 produce one bad result that carries both
            // messages.
            if (result.IsOperationSuccessful)
            {
                result = OperationResult.GetBadOperationResult("Number of minimum drop requested too important for selected CPU !");
            }
            else
            {
                result.AddEvent("Number of minimum drop requested too important for selected CPU !", EventType.Error);
            }

            return result;
        }

        /// <summary>
        /// Checks one drop's digital or analog channel count against the limit of the given unit
        /// or, if none is given, of the drop's CRA. Any other module type passes.
        /// </summary>
        public IOperationResult IsNumberOfChannelsForDropTooHigh(IMXXModule localTreatmentUnit, IDrop drop, string moduleType, bool includeModulePool = false)
        {
            if (moduleType != "DIGITAL_MODULE" && moduleType != "ANALOGIC_MODULE")
            {
                return OperationResult.GetGoodOperationResult();
            }
            var propertyName = moduleType == "DIGITAL_MODULE" ? "MaxDigitalIO" : "MaxAnalogicIO";
            bool craAbsent = false;

            // Without a unit, the drop's first rack must exist. The first module of CRA type in
            // that rack supplies the limit.
            if (localTreatmentUnit == null)
            {
                var cra =
                        drop.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(
                            mod => mod.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
                localTreatmentUnit = cra != null ? (IMXXModule)cra.Module : null;
                if (localTreatmentUnit == null)
                {
                    craAbsent = true;
                }
            }
            // Counts channels placed on the drop's racks. Example: 4 digital modules of 16
            // channels give 64, which passes against a MaxDigitalIO of 128.
            var nbrOfChannels = GetNumberOfChannelsForDrop(drop, moduleType);
            // Also counts modules still waiting in the drop's own module pool, so a layout can be
            // checked before those modules are placed.
            if (includeModulePool)
            {
                nbrOfChannels += drop.AssociatedModulePool.ModulePackageList.Sum(mp =>
                mp.Module.Type == moduleType ? mp.Module.ChannelNumber * mp.Quantity : 0);
            }
            // The error names the limiting module as "CPU" only when its Type is "CPU_MODULE". Any
            // other type is reported as "CRA".
            if (localTreatmentUnit != null)
            {
                var maxValue = localTreatmentUnit.GetPropertyValue<int>(propertyName);
                if (nbrOfChannels > maxValue)
                {
                    return RaiseNumberOfIoTooHigh(drop,
                                           moduleType == "DIGITAL_MODULE" ? "digital" : "analogic",
                                           localTreatmentUnit.Type == "CPU_MODULE" ? "CPU" : "CRA", nbrOfChannels,
                                           maxValue);
                }
            }
            // A drop with neither a unit nor a CRA cannot be checked, and it returns a bad result
            // instead of passing.
            if (!craAbsent)
            {
                return OperationResult.GetGoodOperationResult();
            }
            var message = string.Format("In area {0}, no CRA associated with one drop. Cannot check {1} channels maximum limits !", drop.AreaName, moduleType == "DIGITAL_MODULE" ? "digital" : "analogic");
            return OperationResult.GetBadOperationResult(message);
        }

        /// <summary>
        /// Adds channel count times quantity for each package of the given type, across all racks
        /// of the drop. Example: a package of 3 modules with 8 channels each adds 24.
        /// </summary>
        public int GetNumberOfChannelsForDrop(IDrop drop, string moduleType)
        {
            return drop.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.
                                                           Sum(m => m.Module.Type == moduleType ? m.Module.ChannelNumber * m.Quantity : 0));
        }
        /// <summary>
        /// Same sum as the channel count, but it selects modules whose "IsExpert" property is true,
        /// whatever their type.
        /// </summary>
        public int GetCountExpertChannelsByDrop(IDrop drop)
        {
            return drop.RackList.Sum(r => {
                return r.AssociatedModulePool.ModulePackageList.
                                                               Sum(m => m.Module.GetPropertyValue<bool>("IsExpert") ? m.Quantity * m.Module.ChannelNumber : 0);
            });
        }
        /// <summary>
        /// Adds the expert channel count of each drop in the area.
        /// </summary>
        public int GetCountExpertChannelsByArea(IMXXModule cpu, IDropArea area)
        {
            return area.DropList.Sum(d=> {
                return GetCountExpertChannelsByDrop(d);
            });
        }

        /// <summary>
        /// Counts modules, not channels: the quantities of packages of the given type on all racks
        /// of the drop.
        /// </summary>
        public int GetNumberOfModulesForDrop(IDrop drop, string moduleType)
        {
            return drop.RackList.Sum(r => r.AssociatedModulePool.ModulePackageList.
                                                           Sum(m => m.Module.Type == moduleType ? m.Quantity : 0));
        }

        /// <summary>
        /// Compares the total digital channels of all drops in the area with the CPU's
        /// MaxDigitalIO. The error is reported under the first drop's area name.
        /// </summary>
        public IOperationResult IsNumberOfDigitalChannelsTooHigh(IModule localTreatmentUnit, IArea area, bool includeModulePool = false)
        {
            if (!(area is ILocalArea || area is IRemoteArea))
            {
                return OperationResult.GetGoodOperationResult();
            }
            IDropArea dropArea = (IDropArea)area;
            // A non-null unit that is not an IMXXModule throws InvalidCastException here.
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;
            var nbrOfDigitalChannels = dropArea.DropList.Sum(d => GetNumberOfChannelsForDrop(d, "DIGITAL_MODULE"));
            if (includeModulePool)
            {
                // Only the first drop's module pool is added, and that drop must exist when
                // includeModulePool is true.
                nbrOfDigitalChannels += dropArea.DropList[0].AssociatedModulePool.ModulePackageList.Sum(mp =>
                    mp.Module.Type == "DIGITAL_MODULE" ? mp.Module.ChannelNumber * mp.Quantity : 0);
            }
            // A missing CPU is logged and returned as a bad result instead of being skipped.
            if (cpu != null)
            {
                var maxValue = cpu.GetPropertyValue<int>("MaxDigitalIO");
                if (nbrOfDigitalChannels > maxValue)
                {
                    return RaiseNumberOfIoTooHigh(dropArea.DropList[0], "digital", "CPU", nbrOfDigitalChannels, maxValue);
                }
            }
            else
            {
                // The same text goes to the application log and into the returned result.
                ApplicationContext.Logger.Error("Cannot check max digital I/O. Processor was not specified.");
                return OperationResult.GetBadOperationResult("Cannot check max digital I/O. Processor was not specified.");
            }

            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Same check as the digital one, for analog channels against MaxAnalogicIO.
        /// </summary>
        public IOperationResult IsNumberOfAnalogicChannelsTooHigh(IModule localTreatmentUnit, IArea area, bool includeModulePool = false)
        {
            if (!(area is ILocalArea || area is IRemoteArea))
            {
                return OperationResult.GetGoodOperationResult();
            }
            IDropArea dropArea = (IDropArea)area;
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;
            var nbrOfAnalogicChannels = dropArea.DropList.Sum(d => GetNumberOfChannelsForDrop(d, "ANALOGIC_MODULE"));
            if (includeModulePool)
            {
                nbrOfAnalogicChannels += dropArea.DropList[0].AssociatedModulePool.ModulePackageList.Sum(mp =>
                    mp.Module.Type == "ANALOGIC_MODULE" ? mp.Module.ChannelNumber * mp.Quantity : 0);
            }
            if (cpu != null)
            {
                var maxValue = cpu.GetPropertyValue<int>("MaxAnalogicIO");
                if (nbrOfAnalogicChannels > maxValue)
                {
                    return RaiseNumberOfIoTooHigh(dropArea.DropList[0], "analogic", "CPU", nbrOfAnalogicChannels, maxValue);
                }
            }
            else
            {
                ApplicationContext.Logger.Error("Cannot check max analog I/O. Processor was not specified.");
                return OperationResult.GetBadOperationResult("Cannot check max analog I/O. Processor was not specified.");
            }

            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Compares a count with a named limit property of a CPU or CRA. A count equal to the limit
        /// passes.
        /// </summary>
        public IOperationResult CheckPropertyMaxCountByDrop(IDrop drop, int count, string maxPropertyName, string issue, IMXXModule cpu = null)
        {
            // Without a CPU, the first CPU or CRA module in the drop's first rack is used. If
            // neither is found, the check is skipped and reports success.
            if (cpu == null)
            {
                var cpuPackage =
                        drop.RackList[0].AssociatedModulePool.ModulePackageList.FirstOrDefault(
                            m => m.Module.Type == "CPU_MODULE" || m.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
                if (cpuPackage == null)
                {
                    return OperationResult.GetGoodOperationResult();
                }
                cpu = (IMXXModule)cpuPackage.Module;
            }
            var maxValue = cpu.GetPropertyValue<int>(maxPropertyName);
            if (count <= maxValue)
            {
                return OperationResult.GetGoodOperationResult();
            }
            // The issue text is a format string that receives the area name as {0}, the count as
            // {1} and the limit as {2}.
            return OperationResult.GetBadOperationResult(string.Format(issue, drop.AreaName, count, maxValue));
        }

        /// <summary>
        /// Counts modules of one type in a drop area. With a CPU, the area total is checked once
        /// against the CPU's limit. Without one, each rack is checked against the CRA of its own
        /// drop.
        /// </summary>
        IOperationResult IsCountExpertModulesByAreaTooHigh(IMXXModule cpu, IDropArea area, string moduleType, string maxPropertyName, string issue)
        {
            IOperationResult opResult = OperationResult.GetGoodOperationResult();
            // Sum is used both to total the modules and to run the per-rack checks, which write
            // into the captured opResult.
            var nbrOfExpertModules = area.DropList.Sum(d =>
            {
                var cra = d.RackList[0].AssociatedModulePool.ModulePackageList.
                                FirstOrDefault(m => m.Module.Type == "RIO_DROP_ADAPTOR_MODULE");
                return d.RackList.Sum(r =>
                {
                    var nbrOfModules = r.AssociatedModulePool.ModulePackageList.Sum(m => m.Module.Type == moduleType ? m.Quantity : 0);
                    // Each rack's count is compared separately with the drop's CRA limit. Drops
                    // without a CRA are not checked when no CPU is given, and a later failure
                    // replaces an earlier one in opResult.
                    if (cpu == null && cra != null)
                    {
                        var moduleResult = CheckPropertyMaxCountByDrop(d, nbrOfModules, maxPropertyName, issue, (IMXXModule)cra.Module);
                        if (!moduleResult.IsOperationSuccessful)
                        {
                            opResult = moduleResult;
                        }
                    }
                    return nbrOfModules;

                });
            });

            // With a CPU, only the area total counts. The per-rack results are never produced,
            // because the condition above needs cpu to be null.
            if (cpu != null)
            {
                return CheckPropertyMaxCountByDrop(area.DropList[0], nbrOfExpertModules, maxPropertyName, issue, cpu);
            }
            return opResult;
        }

        /// <summary>
        /// Checks the expert channel total of an area. In a local area the check goes through the
        /// first drop, which can fall back to that drop's CPU or CRA. In a remote area it reads the
        /// limit from the given CPU directly.
        /// </summary>
        IOperationResult IsCountExpertChannelsByAreaTooHigh(IMXXModule cpu, IDropArea area, string maxPropertyName, string issue)
        {
            var nbrOfExpertChannelsAll = GetCountExpertChannelsByArea(cpu, area);

            // Local areas need at least one drop, because DropList[0] is read.
            if (area is ILocalArea)
            {
                return CheckPropertyMaxCountByDrop(area.DropList[0], nbrOfExpertChannelsAll, maxPropertyName, issue, cpu);
            }
            // In a remote area the CPU must be non-null.
            var maxValue = cpu.GetPropertyValue<int>(maxPropertyName);
            if (nbrOfExpertChannelsAll <= maxValue)
            {
                return OperationResult.GetGoodOperationResult();
            }
            return OperationResult.GetBadOperationResult(string.Format(issue, area.Name, nbrOfExpertChannelsAll, maxValue));
        }

        /// <summary>
        /// Runs the expert module checks one module type at a time and returns the first failure. A
        /// later check runs only if every earlier one passed.
        /// </summary>
        public IOperationResult IsNumberOfExpertModulesTooHigh(IModule localTreatmentUnit, IArea area)
        {
            if (!(area is ILocalArea || area is IRemoteArea))
            {
                return OperationResult.GetGoodOperationResult();
            }
            IDropArea dropArea = (IDropArea)area;
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;
            IOperationResult result = null;
            // Each call pairs a module type with the limit property that caps it and with the
            // message template used if the count is too high.
            result = IsCountExpertModulesByAreaTooHigh(cpu, dropArea, "ETHERNET_COMMUNICATION_MODULE",
                "MaxEthernetModules",
                "In area {0}, the number of Ethernet modules ({1}) (i.e.: BME/BMX NOC/NOE) is too important for the selected CPU (Max {2})! ");
            if (!result.IsOperationSuccessful)
            {
                return result;
            }

            result = IsCountExpertModulesByAreaTooHigh(cpu, dropArea, "MODBUS_GATEWAY_COMMUNICATION_MODULE",
                "MaxSerialModules",
                "In area {0}, the number of serial modules ({1}) (i.e.: BMX NOM) is too important for the selected CPU (Max {2}) !");
            if (!result.IsOperationSuccessful)
            {
                return result;
            }
            
            result = IsCountExpertModulesByAreaTooHigh(cpu, dropArea, "COUNTING_MODULE",
               "MaxCountingModules",
               "In area {0}, the number of counting modules ({1}) (i.e.: BMX EHC) is too important for the selected CPU (Max {2}) !");
        
            if (!result.IsOperationSuccessful)
            {
                return result;
            }
            result = IsCountExpertModulesByAreaTooHigh(cpu, dropArea, "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE",
               "MaxRTUModules",
               "In area {0}, the number of RTU modules ({1}) (i.e.: BMX NOR) is too important for the selected CPU (Max {2}) !");
            if (!result.IsOperationSuccessful)
            {
                return result;
            }

            result = IsCountExpertModulesByAreaTooHigh(cpu, dropArea, "ASI_COMMUNICATION_MODULE",
                "MaxInRackASIModules",
                "In area {0}, the number of ASI modules ({1}) is too important for the selected CPU / CRA (Max {2}) !");
            if (!result.IsOperationSuccessful)
            {
                return result;
            }

            result = IsCountExpertModulesByAreaTooHigh(cpu, dropArea, "CANOPEN_COMMUNICATION_MODULE",
                "MaxWeightingModules",
                "In area {0}, the number of weighting modules ({1}) is too important for the selected CPU / CRA (Max {2}) !");
            if (!result.IsOperationSuccessful)
            {
                return result;
            }

            return OperationResult.GetGoodOperationResult();
        }

        /// <summary>
        /// Checks expert channels in a local or remote area, using a different limit property for
        /// each kind of area.
        /// </summary>
        public IOperationResult IsNumberOfExpertChannelsTooHigh(IModule localTreatmentUnit, IArea area)
        {
            if (!(area is ILocalArea || area is IRemoteArea))
            {
                return OperationResult.GetGoodOperationResult();
            }
            IDropArea dropArea = (IDropArea)area;
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;
            IOperationResult result = null;
            result = IsCountExpertChannelsByAreaTooHigh(cpu, dropArea, area is ILocalArea ? "MaxExpertChannels" : "MaxExpertChannelsRemote",
                "In area {0}, the number of Expert channels ({1}) is too important for the selected CPU (Max {2})! Consider upgrading your CPU.");
            // On success, a new good result is returned instead of the one produced by the check.
            if (result.IsOperationSuccessful)
            {
                return OperationResult.GetGoodOperationResult();
            }
            return result;
        }

        /// <summary>
        /// Totals expert channels over every drop area of the control unit and compares the total
        /// with the CPU's MaxExpertChannelsGlobal.
        /// </summary>
        public IOperationResult IsGlobalNumberOfExpertChannelsTooHigh(IModule localTreatmentUnit)
        {
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;

            var nbrOfExpertChannelsAll = 0;
            // Areas that are not drop areas are left out of the total.
            foreach (var a in PartialAreaListDataModel.Where(a=> a is IDropArea).Cast<IDropArea>())
            {
                nbrOfExpertChannelsAll += a.DropList.Sum(d =>
                {
                    return d.RackList.Sum(r =>
                    {
                        return r.AssociatedModulePool.ModulePackageList.
                                                                        Sum(m => m.Module.GetPropertyValue<bool>("IsExpert") ? m.Quantity * m.Module.ChannelNumber : 0);
                    });
                });
            }

            // The total is computed before the CPU is checked, but a null CPU still ends in a bad
            // result.
            if (cpu == null)
            {
                return OperationResult.GetBadOperationResult(string.Format("System expert channel check : Cannot retrieve CPU"));
            }
            else
            {
                var maxValue = cpu.GetPropertyValue<int>("MaxExpertChannelsGlobal");
                if (nbrOfExpertChannelsAll <= maxValue)
                {
                    return OperationResult.GetGoodOperationResult();
                }
                return OperationResult.GetBadOperationResult(string.Format("In control unit '{0}', the total number of Expert channels ({1}) is too important for the selected CPU (Max {2})! ", Name, nbrOfExpertChannelsAll, maxValue));
            }
        }

        private int GetGlobalIoCount(string moduleType)
        {
            // Reads each module's type through GetPropertyValue with the key "Type", not through
            // Module.Type, and sums channels times quantity over all drop areas.
            return
                PartialAreaListDataModel.Where(a => a is IDropArea).Cast<IDropArea>().Sum(
                    a => a.DropList.Sum(
                        d => d.RackList.Sum(
                            r => r.AssociatedModulePool.ModulePackageList.Where(
                                mp => mp.Module.GetPropertyValue<string>("Type") == moduleType).Sum(m => m.Quantity * m.Module.ChannelNumber))));
        }

        /// <summary>
        /// Checks the digital and analog channel totals of the whole control unit against the CPU
        /// limits. Each failure is also raised as an event at once, and both failures can end up in
        /// the one returned result.
        /// </summary>
        public IOperationResult IsGlobalNumberOfIoChannelsTooHigh(IModule localTreatmentUnit)
        {
            IMXXModule cpu = (IMXXModule)localTreatmentUnit;
            var opResult = OperationResult.GetGoodOperationResult();

            var totalDigitalIo = GetGlobalIoCount("DIGITAL_MODULE");
            var totalAnalogicIo = GetGlobalIoCount("ANALOGIC_MODULE");

            // Both totals are computed first, but a null CPU returns a bad result before any event
            // is raised.
            if (cpu == null)
            {
                return OperationResult.GetBadOperationResult(string.Format("System I/O channel number check : Cannot retrieve CPU"));
            }

            // A digital failure replaces the initial good result, and the later analog failure is
            // added to it.
            var maxDigital = cpu.GetPropertyValue<int>("MaxDigitalIO");
            if (totalDigitalIo > maxDigital)
            {
                var msg = string.Format("In control unit '{0}', the total number of digital channels ({1}) is too important for the selected CPU (Max {2})! Consider upgrading your CPU.", Name, totalDigitalIo, maxDigital);
                opResult = OperationResult.GetBadOperationResult(msg);
                ApplicationContext.EventManager.Raise(msg);
            }

            var maxAnalogic = cpu.GetPropertyValue<int>("MaxAnalogicIO");
            if (totalAnalogicIo > maxAnalogic)
            {
                var msg = string.Format("In control unit '{0}', the total number of analogic channels ({1}) is too important for the selected CPU (Max {2})!  Consider upgrading your CPU.", Name, totalAnalogicIo, maxAnalogic);
                // This branch is reached only when the digital check has already passed.
                if (opResult.IsOperationSuccessful)
                {
                    opResult = OperationResult.GetBadOperationResult(msg);
                }
                else
                {
                    //message already exists in opResult: we do not want IsOperationSuccessful to become false for one issue new issue
                    // we just add the issue
                    opResult.IssueList.Add(OperationResult.ForgeIssue(msg));
                }
                ApplicationContext.EventManager.Raise(msg);
            }
            return opResult;
        }

        /// <summary>
        /// Reports a module that could not be generated, using the package quantity as the missing
        /// count.
        /// </summary>
        public void RaiseModuleNotGenerated(IArea area, IModulePackage module)
        {
            var msg = string.Format("In area {0}, the module {1} could not be generated (Missing module count = {2}). Consider changing CPU, Ethernet module number or rack size or spare slot number.",
                                    area.Name,
                                    module.Reference,
                                    module.Quantity);

            // The message is raised through the bad result itself and nothing is returned, so
            // callers do not get the result back.
            OperationResult.GetBadOperationResult(msg).Raise();
        }




        /// <summary>
        /// Raises a warning that a spare slot request is over its limit. The message says the
        /// request is ignored, but this method itself only raises the warning.
        /// </summary>
        public void RaiseSpareSlotTooHigh(IArea area, int spareSlotCount, int maxSpareSlotCount)
        {
            var message = string.Format("In area {0}, the required spare slot quantity per rack ({1}) is greater than the maximum allowed value ({2}). Ignoring.",
                                        area.Name,
                                        spareSlotCount,
                                        maxSpareSlotCount);

            ApplicationContext.EventManager.Raise(message, MELSALIO.Common.Interface.Event.EventType.Warning);
        }

        /// <summary>
        /// Raises a warning about a weak power supply. The replacement is added to the message only
        /// when a replacing module is given and replaced is true.
        /// </summary>
        public void RaisePowerSupplyTooWeak(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false)
        {
            var message = string.Format("In area {0}, the power supply {1} is too weak.",
                        area.Name,
                        module.Reference);
            if (replacingModule != null)
            {
                if (replaced)
                {
                    message = string.Format("{0} Replaced with {1}.", message, replacingModule.Reference);
                }
            }

            ApplicationContext.EventManager.Raise(message, MELSALIO.Common.Interface.Event.EventType.Warning);

        }

        /// <summary>
        /// Raises an information event that gives the load on the 3.3 V and 24 V lines as the
        /// percentages passed in. No rounding is done here.
        /// </summary>
        public void RaiseNoPowerSupplyIsPowerfullEnough(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V)
        {
            var message = string.Format("In area {0}, the power supply {1} is not powerful enough (3.3V: {2}% - 24VR {3}%). Consider using an external power supply.",
                                        area.Name,
                                        module.Reference,
                                        percentageOn3_3V,
                                        percentageOn24V);

            ApplicationContext.EventManager.Raise(message, EventType.Information);
        }

        /// <summary>
        /// Same message shape as the previous method, raised as a warning about future extensions.
        /// </summary>
        public void RaisePowerSupplyMayBeTooWeak(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V)
        {
            var message = string.Format("In area {0}, the power supply {1} may not be powerful enough in case of future extensions (3.3V: {2}% - 24VR {3}%).",
                            area.Name,
                            module.Reference,
                            percentageOn3_3V,
                            percentageOn24V);
            ApplicationContext.EventManager.Raise(message, EventType.Warning);
        }

        /// <summary>
        /// Raises a warning about an underpowered CRA. The replacement is mentioned only when a
        /// replacing module is given and replaced is true.
        /// </summary>
        public void RaisePerformanceCraUpgrade(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false)
        {
            var message = string.Format("In area {0}, the CRA {1} is not powerful enough.",
                                        area.Name,
                                        module.Reference);
            if (replacingModule != null)
            {
                if (replaced)
                {
                    message = string.Format("{0} Replaced with {1}.", message, replacingModule.Reference);
                }
            }

            ApplicationContext.EventManager.Raise(message, EventType.Warning);

        }

        /// <summary>
        /// Raises a warning that a rack lacks Ethernet support. The replacement rack is added only
        /// when one is given and replaced is true.
        /// </summary>
        public void RaiseEthernetRackUpgrade(IArea area, IRack rack, IRack replacingRack = null, bool replaced = false)
        {
            var message = string.Format("In area {0}, the rack {1} does not support Ethernet.",
                                       area.Name,
                                       rack.Reference);

            if (replacingRack != null)
            {
                if (replaced)
                {
                    message = string.Format("{0} Replaced with {1}.", message, replacingRack.Reference);
                }
            }
            ApplicationContext.EventManager.Raise(message, EventType.Warning);

        }

        /// <summary>
        /// Builds the "too many channels" message for a drop, raises it only when raise is true,
        /// and always returns it as a bad result. The callers in this class leave raise false, so
        /// for them the message only travels in the returned result.
        /// </summary>
        public IOperationResult RaiseNumberOfIoTooHigh(IDrop drop, string moduleType, string cpuType, int count, int maxCount, bool raise = false)
        {
            var msg = string.Format("In area {0}, the number of {1} channels is too important for the selected {2} (Current {3} / Max {4}) ! ",
                        drop.AreaName,
                        moduleType,
                        cpuType,
                        count,
                        maxCount);
            // Only a CPU limit gets the advice to change the CPU. Any other unit type gets the
            // message without it.
            if (cpuType == "CPU")
            {
                msg += "Consider changing your CPU";
            }
            if (raise)
            {
                ApplicationContext.EventManager.Raise(msg);
            }
            return OperationResult.GetBadOperationResult(msg);
        }

        public IConfigurationStatistics Statistics { get; set; }
    }
}
