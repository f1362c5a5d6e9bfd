/*
 * Holds a plant: a named set of control units, each tracked by a file-info entry that records its
 * name, project directory and temporary directory, plus a network and a software configuration
 * whose profiles are stored by name. The file-info list is the record of membership, and every
 * add, remove or swap rebuilds the control-unit list from it, so changes made straight to
 * ControlUnits are lost at the next rebuild. XML serialization writes only names and directories.
 * Reading them back re-adds each unit through AddControlUnit, which also creates its folders.
 * Statistics are rebuilt per unit, first from an older rack and island configuration and then from
 * the visible automatic-configuration areas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    /// <summary>
    /// Serialized under the root element "Plant". Collections whose properties are marked XmlIgnore
    /// reach XML only through the name and manifest properties below.
    /// </summary>
    [XmlRoot("Plant")]
    public class PlantDataModel : DynamicPropertyList, IPlant
    {
        /// <summary>
        /// Field initializers run before this body, so the file-info list already exists when
        /// ResetPlant clears it and installs fresh network and software configurations.
        /// </summary>
        public PlantDataModel()
        {
            this.ResetPlant();
        }
        
        /// <summary>
        /// Stores the callback before resetting, so the reset state and the callback are both in
        /// place when construction ends. The reset itself does not invoke the callback.
        /// </summary>
        public PlantDataModel(MELSALIO.PSxBuilder.Interface.Plant.PlantUpdatedDelegate delegateMethod)
        {
            this.PlantUpdatedDelegate = delegateMethod;
            this.ResetPlant();
        }

        /// <summary>
        /// Callback invoked only by RaisePlantUpdate; none of the other methods in this class call
        /// it.
        /// </summary>
        [XmlIgnore]
        public PlantUpdatedDelegate PlantUpdatedDelegate { get; set; }



        #region Properties

        /// <summary>
        /// Never null after construction: ResetPlant assigns a new instance and the property setter
        /// ignores null. SoftwareConfigurationProfileName relies on this when it reads the profile.
        /// </summary>
        private ISoftwareConfiguration _softwareConfiguration;
        private IControlNetwork _controlNetwork;
        /// <summary>
        /// Counter that feeds GetControlUnitDirectoryName. AddControlUnit advances it after each
        /// add until it names a directory that no entry uses yet. ResetPlant does not change it.
        /// </summary>
        private int _controlUnitIndex;



        /// <summary>
        /// Derived list: UpdateControlUnitList replaces it with a new list built from the file-info
        /// entries, in the same order.
        /// </summary>
        private List<IControlUnit> _controlUnits = new List<IControlUnit>();
        /// <summary>
        /// Source of truth for membership: one entry per control unit, with names kept unique by
        /// AddControlUnit and RenameControlUnit.
        /// </summary>
        private List<IControlUnitFileInfo> _controlUnitFileInfoList = new List<IControlUnitFileInfo>();

        public string FileHash { get; set; }

        public string Version { get; set; }

        [XmlElement]
        public string Name { get; set; }

        [XmlIgnore]
        public IControlNetwork ControlNetwork
        {
            get { return _controlNetwork; }
            set
            {
                // A null assignment is dropped, which keeps the profile-name accessors free of
                // null checks on the network object.
                if (value != null)
                {
                    _controlNetwork = value;
                }
            }
        }

        [XmlElement]
        public string ControlNetworkProfileName
        {
            get
            {
                // Returns null both when no profile is set and when the profile has an empty name,
                // so the element is written empty or omitted rather than holding an empty string.
                if (_controlNetwork.Profile != null && !string.IsNullOrEmpty(_controlNetwork.Profile.Name))
                {
                    return _controlNetwork.Profile.Name;
                }

                return null;
            }
            set
            {
                // The name is kept only if a "Network" profile with that name exists at the
                // search-engine location. An unknown or empty name clears the profile instead of
                // raising an error.
                if (!string.IsNullOrEmpty(value) && ProfileManager.Instance.ProfileExists(value, "Network",
                    ProfileLocationEnum.SearchEngine))
                {
                    _controlNetwork.Profile = ProfileManager.Instance.GetProfile(value, "Network",
                        false, ProfileLocationEnum.SearchEngine);
                }
                else
                {
                    _controlNetwork.Profile = null;
                }
            }
        }

        [XmlIgnore]
        public ISoftwareConfiguration SoftwareConfiguration
        {
            get { return _softwareConfiguration; }
            set
            {
                // Same null-dropping rule as ControlNetwork, so _softwareConfiguration can be
                // dereferenced without a check.
                if (value != null)
                {
                    _softwareConfiguration = value;
                }
            }
        }

        [XmlElement]
        public string SoftwareConfigurationProfileName
        {
            get
            {
                if (_softwareConfiguration.Profile != null && !string.IsNullOrEmpty(_softwareConfiguration.Profile.Name))
                {
                    return _softwareConfiguration.Profile.Name;
                }

                return null;
            }
            set
            {
                // Mirrors the network profile setter, with the "Software" category. A name that is
                // not found clears the current profile.
                if (!string.IsNullOrEmpty(value) && ProfileManager.Instance.ProfileExists(value, "Software",
                        ProfileLocationEnum.SearchEngine))
                {
                    _softwareConfiguration.Profile = ProfileManager.Instance.GetProfile(value, "Software", false,
                        ProfileLocationEnum.SearchEngine);
                }
                else
                {
                    _softwareConfiguration.Profile = null;
                }
            }
        }

        [XmlIgnore]
        public List<IControlUnit> ControlUnits
        {
            // Returns the current derived list instance. After any add, remove or update, this
            // property returns a different instance, so earlier references do not see later
            // changes.
            get { return _controlUnits; }
        }

        [XmlIgnore]
        public List<IControlUnitFileInfo> ControlUnitManifests
        {
            get { return _controlUnitFileInfoList; }
            // Replaces the backing list as given, without rebuilding ControlUnits. A caller that
            // sets this should follow up with an operation that calls UpdateControlUnitList.
            set { _controlUnitFileInfoList = value; }
        }

        [XmlArray("ControlUnits")]
        public ControlUnitFileInfoDataModel[] SerializedControlUnitManifests
        {
            // Each entry is cast to the concrete data model. An entry of another
            // IControlUnitFileInfo implementation makes the cast throw InvalidCastException.
            get { return _controlUnitFileInfoList.Cast<ControlUnitFileInfoDataModel>().ToArray(); }
            set
            {
                // A null array resets the list to empty. It leaves ControlUnits as it was, because
                // no rebuild happens on this branch.
                if (value == null)
                {
                    _controlUnitFileInfoList = new List<IControlUnitFileInfo>();
                }
                else
                {
                    // Each saved entry is re-added as a new unit that carries only its name, with
                    // no file info passed in. AddControlUnit therefore creates a fresh entry,
                    // applies the name, directory and folder checks, and creates the folders. A
                    // duplicate name in the XML throws.
                    foreach (var controlUnitFileInfo in value)
                    {
                        this.AddControlUnit(new ControlUnitDataModel()
                        {
                            Name = controlUnitFileInfo.Name
                        }, null, controlUnitFileInfo.Directory);
                    }
                }
            }
        }

        #endregion

        #region Members

        public void ResetPlant()
        {
            // Both configurations are replaced rather than cleared, so any profile names read
            // earlier are dropped.
            _softwareConfiguration = new SoftwareConfiguration();
            _controlNetwork = new ControlNetwork();
            _controlUnitFileInfoList.Clear();
            // Rebuilding after the clear empties ControlUnits as well.
            this.UpdateControlUnitList();
        }

        public string GenerateUniqueName()
        {
            // Tries suffixes 1, 2, 3 in turn. For example, if "<prefix> 1" and "<prefix> 2" are
            // taken, the third pass finds "<prefix> 3" free and returns it. Only file-info names
            // are checked, with case-sensitive equality.
            var suffix = 1;
            bool isNameExisting;
            string name;
            do
            {
                name = string.Format("{0} {1}", Constants.DEFAULT_CONTROL_UNIT_NAME_PREFIX, suffix++);
                isNameExisting = this._controlUnitFileInfoList.Any(c => c.Name == name);
            } while (isNameExisting);

            return name;
        }


        /// <summary>
        /// Renames the plant.
        /// </summary>
        /// <param name="newName">The new name.</param>
        public void RenamePlant(string newName)
        {
            this.Name = newName;
        }

        /// <summary>
        /// Adds the control unit.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        /// <param name="fileInfo">The existing file info of the control unit, if any.</param>
        /// <param name="directory">The directory of the control unit, if any.</param>
        /// <exception cref="System.InvalidOperationException"></exception>
        public bool AddControlUnit(IControlUnit controlUnit, IControlUnitFileInfo fileInfo = null,
            string directory = null)
        {
            // The name check comes before any change, so a duplicate leaves the plant and the file
            // system untouched.
            if (this._controlUnitFileInfoList.Any(c => c.Name == controlUnit.Name))
            {
                throw new InvalidOperationException(string.Format("The plant contains already a control unit named '{0}'.",
                    controlUnit.Name));
            }

            // A supplied file info is updated in place and is not appended to the list below. A
            // new one is created and appended.
            var newControlUnitFileInfo = fileInfo ?? new ControlUnitFileInfoDataModel();
            newControlUnitFileInfo.Name = controlUnit.Name;
            // Without an explicit directory, the name comes from the counter, for example prefix
            // plus "0" for the first unit.
            var controlUnitDirectory = directory ?? this.GetControlUnitDirectoryName();
            // The directory must resolve inside both the project folder and the temporary project
            // folder. A relative name such as prefix plus "0" resolves under each base and passes.
            // A ".." path or an absolute path outside either base throws before anything is
            // stored.
            if (!IsInsideFolder(ApplicationContext.Environment.ProjectFolder, controlUnitDirectory) ||
                !IsInsideFolder(ApplicationContext.Environment.TmpProjectFolder, controlUnitDirectory))
            {
                throw new InvalidOperationException(string.Format(
                    "The control unit directory '{0}' is not inside the project folder.", controlUnitDirectory));
            }

            newControlUnitFileInfo.Directory = controlUnitDirectory;
            // Path.Combine returns the second argument unchanged when it is rooted. A relative
            // Directory yields the matching folder under the temporary project folder.
            newControlUnitFileInfo.TemporaryDirectory = Path.Combine(ApplicationContext.Environment.TmpProjectFolder,
                newControlUnitFileInfo.Directory);
            newControlUnitFileInfo.ControlUnit = controlUnit;

            if (fileInfo == null)
            {
                this._controlUnitFileInfoList.Add(newControlUnitFileInfo);
            }

            // The derived list is rebuilt before the folders are created, so the new unit is
            // already visible in ControlUnits at that point.
            this.UpdateControlUnitList();

            // CreateDirectory does nothing when the folder exists, so re-adding a saved unit keeps
            // its existing contents.
            Directory.CreateDirectory(newControlUnitFileInfo.TemporaryDirectory);
            Directory.CreateDirectory(Path.Combine(ApplicationContext.Environment.ProjectFolder, newControlUnitFileInfo.Directory));

            // The counter moves past the value just used, then skips any value whose directory an
            // entry already uses. For example, with entries in prefix+1 and prefix+2 and the
            // counter at 1, it ends at 3.
            this._controlUnitIndex++;

            while (this._controlUnitFileInfoList.Any(c => c.Directory == this.GetControlUnitDirectoryName()))
            {
                this._controlUnitIndex++;
            }

            // Every failure is reported by an exception, so the result is true whenever the method
            // returns.
            return true;
        }

        /// <summary>
        /// Removes the control unit.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        public void RemoveControlUnit(IControlUnit controlUnit)
        {
            // Matches by the control-unit reference, not by name.
            IControlUnitFileInfo fileInfoToRemove = this._controlUnitFileInfoList.FirstOrDefault(c => c.ControlUnit == controlUnit);

            if (fileInfoToRemove == null)
            {
                return;
            }

            // Both folders are deleted recursively before the entry is removed. If either folder
            // is missing, Directory.Delete throws and the entry stays in the list.
            Directory.Delete(Path.Combine(ApplicationContext.Environment.ProjectFolder, fileInfoToRemove.Directory), true);
            Directory.Delete(fileInfoToRemove.TemporaryDirectory, true);

            // RemoveAll drops every entry that holds this reference, then the derived list is
            // rebuilt.
            this._controlUnitFileInfoList.RemoveAll(c => c.ControlUnit == controlUnit);
            this.UpdateControlUnitList();
        }

        public bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit)
        {
            try
            {
                // Looks up the entry by the old unit's reference. Only the unit object is swapped,
                // so the entry keeps its name and directories even if the new unit's name differs.
                var controlUnitToUpdate =
                this._controlUnitFileInfoList.FirstOrDefault(c => c.ControlUnit == oldControlUnit);

                if (controlUnitToUpdate == null)
                {
                    return false;
                }

                controlUnitToUpdate.ControlUnit = newControlUnit;

                this.UpdateControlUnitList();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the statistics for all control unit
        /// </summary>
        public void UpdateStatistics()
        {
            // Each unit in the derived list gets a newly built statistics object. Units present
            // only as file-info entries before a rebuild are not covered.
            foreach (var controlUnit in this._controlUnits)
            {
                this.UpdateControlUnitStatistics(controlUnit);
            }
        }

        /// <summary>
        /// Gets the control unit statistics.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        public IConfigurationStatistics GetControlUnitStatistics(IControlUnit controlUnit)
        {
            // Returns whatever statistics were last assigned and computes nothing. The value is
            // stale or unset until UpdateControlUnitStatistics runs for that unit.
            return controlUnit.Statistics;
        }

        private void UpdateControlUnitList()
        {
            // Always builds a new list, one unit per entry in entry order, including null units
            // held by entries.
            this._controlUnits = this._controlUnitFileInfoList.Select(c => c.ControlUnit).ToList();
        }

        /// <summary>
        /// Counts a whole group from one global quantity, keyed by the group name. For example,
        /// "DigitalDCInput" with quantity 16 in area "Rack" adds 16 to the configured digital
        /// inputs of "Rack". Groups not listed here add nothing.
        /// </summary>
        private void ComputeGlobalQuantityStatistics(IConfigurationStatistics statistics,
            ICategoryGroupConfiguration group, int quantity, string areaTypeName)
        {
            switch (group.Name)
            {
                case "DigitalDCInput":
                case "DigitalACInput":
                case "DigitalDCTimeStampInput":
                    statistics.ConfiguredDigitalInputCounts[areaTypeName] += quantity;
                    break;
                case "DigitalDCOutput":
                case "DigitalACOutput":
                    statistics.ConfiguredDigitalOutputCounts[areaTypeName] += quantity;
                    break;
                case "AnalogInput":
                    statistics.ConfiguredAnalogInputCounts[areaTypeName] += quantity;
                    break;
                case "AnalogOutput":
                    statistics.ConfiguredAnalogOutputCounts[areaTypeName] += quantity;
                    break;
                default:
                    break;
            }
        }

        private void ComputePackageStatistics<TPackage>(IConfigurationStatistics statistics,
            IPackageField<TPackage> packageField, string areaTypeName) where TPackage : IProductPackage
        {
            // Hidden fields, zero quantities and products that are not modules contribute nothing.
            if (!packageField.IsVisible || packageField.Value.Quantity == 0 ||
                !(packageField.Value.Object is IModule))
            {
                return;
            }

            // Configured counts add the package quantity, whereas the older-configuration pass
            // adds channel numbers.
            if (packageField.Value.Object is IMXXModule)
            {
                IMXXModule module = (IMXXModule) packageField.Value.Object;
                switch (module.IOType)
                {
                    case "INPUT_MODULE":
                        if (module.Type == "DIGITAL_MODULE")
                        {
                            statistics.ConfiguredDigitalInputCounts[areaTypeName] += packageField.Value.Quantity;
                        }
                        else if (module.Type == "ANALOGIC_MODULE" || module.Type == "HART_ANALOGIC_MODULE")
                        {
                            statistics.ConfiguredAnalogInputCounts[areaTypeName] += packageField.Value.Quantity;
                        }

                        break;
                    case "OUTPUT_MODULE":
                        if (module.Type == "DIGITAL_MODULE")
                        {
                            statistics.ConfiguredDigitalOutputCounts[areaTypeName] += packageField.Value.Quantity;
                        }
                        else if (module.Type == "ANALOGIC_MODULE" || module.Type == "HART_ANALOGIC_MODULE")
                        {
                            statistics.ConfiguredAnalogOutputCounts[areaTypeName] += packageField.Value.Quantity;
                        }

                        break;
                    // A mixed digital module adds its quantity to both the input and the output
                    // counts. A mixed HART analog module matches neither branch and adds no I/O
                    // count, though the second switch still counts it as an expert module.
                    case "MIXT_MODULE":
                        if (module.Type == "DIGITAL_MODULE")
                        {
                            statistics.ConfiguredDigitalInputCounts[areaTypeName] += packageField.Value.Quantity;
                            statistics.ConfiguredDigitalOutputCounts[areaTypeName] += packageField.Value.Quantity;
                        }
                        else if (module.Type == "ANALOGIC_MODULE")
                        {
                            statistics.ConfiguredAnalogInputCounts[areaTypeName] += packageField.Value.Quantity;
                            statistics.ConfiguredAnalogOutputCounts[areaTypeName] += packageField.Value.Quantity;
                        }

                        break;
                    default:
                        break;
                }

                // This switch runs independently of the I/O switch above. A HART analog input
                // package with quantity 2 therefore adds 2 to the analog inputs and 2 to the
                // expert modules.
                switch (module.Type)
                {
                    case "SSI_ENCODER_MODULE":
                    case "COUNTING_MODULE":
                    case "CANOPEN_COMMUNICATION_MODULE":
                    case "MOTION_MODULE":
                    case "MODBUS_GATEWAY_COMMUNICATION_MODULE":
                    case "HART_ANALOGIC_MODULE":
                        statistics.ConfiguredExpertModuleCounts[areaTypeName] += packageField.Value.Quantity;
                        break;
                    case "ASI_COMMUNICATION_MODULE":
                    case "ETHERNET_COMMUNICATION_MODULE":
                    case "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE":
                    case "ETHERNET_FIBER_COMMUNICATION_MODULE":
                    case "WIFI_ETHERNET_COMMUNICATION_MODULE":
                        statistics.ConfiguredCommunicationModuleCounts[areaTypeName] += packageField.Value.Quantity;
                        break;
                }
            }
            else if (packageField.Value.Object is ISTBModule)
            {
                ISTBModule stbModule = (ISTBModule) packageField.Value.Object;
                switch (stbModule.Type)
                {
                    case "DIGITAL_INPUT":
                        statistics.ConfiguredDigitalInputCounts["Distributed"] += packageField.Value.Quantity;
                        break;
                    case "DIGITAL_OUTPUT":
                        statistics.ConfiguredDigitalOutputCounts["Distributed"] += packageField.Value.Quantity;
                        break;
                    case "ANALOG_INPUT":
                        statistics.ConfiguredAnalogInputCounts["Distributed"] += packageField.Value.Quantity;
                        break;
                    case "ANALOG_OUTPUT":
                        statistics.ConfiguredAnalogOutputCounts["Distributed"] += packageField.Value.Quantity;
                        break;
                }
            }
        }

        public IConfigurationStatistics UpdateControlUnitStatistics(IControlUnit controlUnit, bool inGeneration = false)
        {
            // The new object is attached to the unit before any counting, so even the early return
            // below leaves the unit with freshly reset statistics.
            IConfigurationStatistics newStatistics = new ConfigurationStatistics();
            controlUnit.Statistics = newStatistics;

            if (controlUnit.OldConfiguration != null)
            {
                var oldConfiguration = controlUnit.OldConfiguration;
                foreach (IConfBus confBus in oldConfiguration.Bus)
                {
                    // This null check guards only the drop loop. The island loop further down runs
                    // for every bus.
                    if (confBus.Drop != null)

                    foreach (IConfDrop confDrop in confBus.Drop)
                    {
                        // A bus named "BusRIODIO" files its modules under "Remote". Every other
                        // bus files them under "Local".
                        string areaTypeName = confBus.Name == "BusRIODIO" ? "Remote" : "Local";
                        foreach (IConfRack confRack in confDrop.Rack)
                        {
                            foreach (IConfModule confModule in confRack.Module)
                            {
                                // Module references are resolved against the PAC catalog, and
                                // references that do not resolve are skipped without counting
                                // power or channels.
                                var module =
                                    CatalogManager.Instance.GetCatalog<PACCatalog>()
                                        .GetProductFromReference<IMXXModule>(confModule.Ref);

                                if (module == null) continue;

                                // Power is added before the CPU test, so the CPU's consumption is
                                // included even though the CPU is then excluded from the I/O
                                // counts.
                                newStatistics.PowerConsumption += module.PowerConsumption;

                                if (module.Type == "CPU_MODULE")
                                {
                                    // If several CPU modules appear, the last one visited is kept.
                                    newStatistics.CPU = module;
                                    continue;
                                }
                                switch (module.IOType)
                                {
                                    case "INPUT_MODULE":
                                        switch (module.Type)
                                        {
                                            case "DIGITAL_MODULE":
                                                newStatistics.DigitalInputCounts[areaTypeName] += module.ChannelNumber;
                                                break;
                                            case "ANALOGIC_MODULE":
                                            case "HART_ANALOGIC_MODULE":
                                                newStatistics.AnalogInputCounts[areaTypeName] += module.ChannelNumber;
                                                break;
                                        }

                                        break;
                                    case "OUTPUT_MODULE":
                                        switch (module.Type)
                                        {
                                            case "DIGITAL_MODULE":
                                                newStatistics.DigitalOutputCounts[areaTypeName] += module.ChannelNumber;
                                                break;
                                            case "ANALOGIC_MODULE":
                                            case "HART_ANALOGIC_MODULE":
                                                newStatistics.AnalogOutputCounts[areaTypeName] += module.ChannelNumber;
                                                break;
                                        }

                                        break;
                                    // A mixed module adds its channel number to both directions.
                                    // For example, an 8-channel mixed digital module adds 8 inputs
                                    // and 8 outputs.
                                    case "MIXT_MODULE":
                                        if (module.Type == "DIGITAL_MODULE")
                                        {
                                            newStatistics.DigitalInputCounts[areaTypeName] += module.ChannelNumber;
                                            newStatistics.DigitalOutputCounts[areaTypeName] += module.ChannelNumber;
                                        }
                                        else if (module.Type == "ANALOGIC_MODULE")
                                        {
                                            newStatistics.AnalogInputCounts[areaTypeName] += module.ChannelNumber;
                                            newStatistics.AnalogOutputCounts[areaTypeName] += module.ChannelNumber;
                                        }

                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    foreach (IConfIsland confIsland in confBus.Island)
                    {
                        // Makes sure a zero entry exists for the island's area. Nothing in this
                        // method increments it.
                        if (!newStatistics.ModuleCounts.ContainsKey(confIsland.AreaName))
                            newStatistics.ModuleCounts.Add(confIsland.AreaName, 0);
                        // Keyed by island key, so a repeated key keeps only the last island's
                        // length and module count.
                        newStatistics.AreaStatistics[confIsland.IslandKey] = new IslandStatistics
                        {
                            Length = confIsland.Length,
                            NbModulesConfigured = confIsland.NbModulesConfigured
                        };

                        foreach (IConfSegment confSegment in confIsland.Segment)
                        {
                            foreach (IConfSTBModule confModule in confSegment.Module)
                            {
                                var module =
                                    CatalogManager.Instance.GetCatalog<PACCatalog>()
                                        .GetProductFromReference<ISTBModule>(confModule.Ref);

                                if (module == null) continue;

                                newStatistics.PowerConsumption += module.PowerConsumption;

                                switch (module.Type)
                                {
                                    case "DIGITAL_INPUT":
                                        newStatistics.DigitalInputCounts["Distributed"] += module.ChannelNumber;
                                        break;
                                    case "DIGITAL_OUTPUT":
                                        newStatistics.DigitalOutputCounts["Distributed"] += module.ChannelNumber;
                                        break;
                                    case "ANALOG_INPUT":
                                        newStatistics.AnalogInputCounts["Distributed"] += module.ChannelNumber;
                                        break;
                                    case "ANALOG_OUTPUT":
                                        newStatistics.AnalogOutputCounts["Distributed"] += module.ChannelNumber;
                                        break;
                                    // A HART expert module counts its channels as distributed
                                    // analog inputs.
                                    case "HART_EXPERT_MODULE":
                                        newStatistics.AnalogInputCounts["Distributed"] += module.ChannelNumber;
                                        break;
                                }
                            }
                        }
                    }
                }

                if (oldConfiguration.NetworkBus != null && oldConfiguration.NetworkBus.BusList != null)
                {
                    foreach (var busCon in oldConfiguration.NetworkBus.BusList)
                    {
                        if (busCon.DeviceList != null && busCon.DeviceList.DeviceList != null)
                        {
                            foreach (var device in busCon.DeviceList.DeviceList)
                            {
                                    // The lookup passes an empty category, so the profile is
                                    // matched by name only. Devices whose profile is not found are
                                    // skipped.
                                    IProfile deviceProfile = ProfileManager.Instance.GetProfile(device.ProfileName, "",
                                        false, ProfileLocationEnum.SearchEngine);
                                if (deviceProfile != null)
                                {
                                    // Device quantities are summed per catalog name. For example,
                                    // two devices with quantities 3 and 2 whose profiles share a
                                    // catalog name give 5.
                                    if (newStatistics.DevicesCount.Keys.Contains(deviceProfile.CatalogName))
                                    {
                                        newStatistics.DevicesCount[deviceProfile.CatalogName] += device.Quantity;
                                    }
                                    else
                                    {
                                        newStatistics.DevicesCount.Add(deviceProfile.CatalogName, device.Quantity);
                                    }
                                }
                            }
                        }

                        // Each bus adds one to the count for its type, whether or not it lists any
                        // devices.
                        newStatistics.NetworkBusCounts[
                        busCon.EnumType] += 1;
                    }
                }
            }

            
            // Without an automatic configuration, the result holds only the older-configuration
            // figures.
            if (controlUnit.AutomaticConfiguration == null)
            {
                return newStatistics;
            }

            // The configured CPU's power is added on top of any power summed from the older
            // configuration.
            if (controlUnit.AutomaticConfiguration.CPU != null)
            {
                newStatistics.PowerConsumption +=
                    controlUnit.AutomaticConfiguration.CPU.PowerConsumption;
                newStatistics.ConfiguredCPU = controlUnit.AutomaticConfiguration.CPU;
            }

            // Hidden areas are skipped entirely. Within visible areas, only visible categories
            // below are counted, and the area name becomes the counter key.
            foreach (var area in
            controlUnit.AutomaticConfiguration.Areas.Where(a => a.IsVisible))
            {

                foreach (var group in area.CategoryGroups)
                {
                    foreach (var category in @group.Categories)
                    {

                        if (category.IsVisible)
                        {
                            if (category is IAutomaticChannelPackageListCategoryModel)
                        {
                            var channelCategory = (IAutomaticChannelPackageListCategoryModel) category;
                            // "Automatic" generation counts the group once from the category's
                            // global count, while any other setting walks the individual packages.
                            if (channelCategory.AutomaticGenerationProfileField!=null && channelCategory.AutomaticGenerationProfileField.Value == "Automatic")
                            {
                                this.ComputeGlobalQuantityStatistics(
                                newStatistics, group, channelCategory.GlobalCountField.Value, area.Name);
                            }
                            else
                            {
                                foreach (var packageField in channelCategory.ProductCountList.Value)
                                {
                                    this.ComputePackageStatistics(newStatistics, packageField,
                                    area.Name);
                                }
                            }
                        }
                        else if (category is IAutomaticChannelPackageSegmentListCategoryModel)
                        {
                            var channelSegmentCategory = (IAutomaticChannelPackageSegmentListCategoryModel)category;
                            if (channelSegmentCategory.AutomaticGenerationProfileField != null && channelSegmentCategory.AutomaticGenerationProfileField.Value == "Automatic")
                            {
                                // In automatic mode, each segment's global quantity is added
                                // separately, so three segments with 4 each add 12 to the group's
                                // counter.
                                foreach (var segment in channelSegmentCategory.SegmentListField.Value)
                                {
                                    ComputeGlobalQuantityStatistics(newStatistics, group, segment.GlobalQuantity,
                                        area.Name);
                                }
                            }
                            else if (channelSegmentCategory.SegmentListField != null)
                            {
                                foreach (var segment in channelSegmentCategory.SegmentListField.Value)
                                {
                                    foreach (var packageField in segment.Value)
                                    {
                                        this.ComputePackageStatistics(newStatistics, packageField,
                                            area.Name);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Categories of other kinds are scanned field by field. Only the four
                            // package-list field kinds are counted, and segmented ones are
                            // flattened segment by segment.
                            foreach (var field in category.Fields.Values)
                            {
                                if (field is IProductPackageListField)
                                {
                                    foreach (var packageField in
                                        ((IProductPackageListField) field).Value)
                                    {
                                        this.ComputePackageStatistics(newStatistics, packageField,
                                            area.Name);
                                    }
                                }
                                else if (field is IChannelPackageListField)
                                {
                                    foreach (var packageField in
                                        ((IChannelPackageListField) field).Value)
                                    {
                                        this.ComputePackageStatistics(newStatistics, packageField,
                                            area.Name);
                                    }
                                }
                                else if (field is IProductPackageSegmentListField)
                                {
                                    foreach (var segment in ((IProductPackageSegmentListField) field).Value)
                                    {
                                        foreach (var packageField in segment.Value)
                                        {
                                            this.ComputePackageStatistics(newStatistics, packageField,
                                                area.Name);
                                        }
                                    }
                                }
                                else if (field is IChannelPackageSegmentListField)
                                {
                                    foreach (var segment in ((IChannelPackageSegmentListField) field).Value)
                                    {
                                        foreach (var packageField in segment.Value)
                                        {
                                            this.ComputePackageStatistics(newStatistics, packageField,
                                                area.Name);
                                        }
                                    }
                                }
                            }
                        }
                        }
                        
                    }
                }
            }

            return newStatistics;
        }

        public IEnumerable<IControlUnit> GetControlUnits()
        {
            // Returns the current derived list itself, not a copy.
            return this._controlUnits;
        }

        public int GetControlUnitCount()
        {
            return this._controlUnits.Count;
        }

        /// <summary>
        /// Renames the control unit.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        public bool RenameControlUnit(string oldName, string newName)
        {
            // Name lookup is case-sensitive, matching the uniqueness checks elsewhere.
            var controlUnitFileInfo = this._controlUnitFileInfoList.FirstOrDefault(c => c.Name == oldName);

            if (controlUnitFileInfo == null)
            {
                ApplicationContext.Logger.Error("The plant does not contain a control unit named '{0}'.", oldName);
                return false;
            }

            // Renaming a unit to its own name also fails: with "A" renamed to "A", the old entry
            // itself matches the new name.
            if (this._controlUnitFileInfoList.Any(c => c.Name == newName))
            {
                ApplicationContext.Logger.Error("The plant contains already a control unit named '{0}'.",
                    newName);
                return false;
            }

            // Both the entry and the unit get the new name. The directory stays as it was, so
            // folder names can drift from unit names.
            controlUnitFileInfo.Name = newName;
            controlUnitFileInfo.ControlUnit.Name = newName;
            return true;
        }

        /// <summary>
        /// Raises the plant update.
        /// </summary>
        public void RaisePlantUpdate()
        {
            // Does nothing when no callback was given.
            if (this.PlantUpdatedDelegate != null)
            {
                this.PlantUpdatedDelegate.Invoke();
            }
        }

        #endregion

        /// <summary>
        /// Gets the name of the control unit directory.
        /// </summary>
        private string GetControlUnitDirectoryName()
        {
            // Concatenates the prefix with the counter. For example, a counter of 3 gives the
            // prefix followed by "3".
            return Constants.CONTROL_UNIT_DIRECTORY_PREFIX + this._controlUnitIndex;
        }

        /// <summary>
        /// Determines whether the given directory resolves to a location below the base folder.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string directory)
        {
            // An empty base falls back to the current directory.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // A rooted directory is returned unchanged by Path.Combine and is then judged on its
            // own path. A relative one is resolved against the base, with ".." segments applied.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, directory));
            // Forcing a trailing separator stops sibling folders that share a prefix from
            // matching. For example, base "C:\Proj" becomes "C:\Proj\", so "C:\Proj2\X" fails. The
            // base itself, as "." would give, also fails because "C:\Proj" lacks that separator.
            basePath = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) +
                       Path.DirectorySeparatorChar;
            // The comparison ignores case, so "C:\proj\cu1" counts as inside "C:\Proj\".
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
