/*
 * Models a plant as a list of control-unit records, plus one software configuration and one
 * control network. Each record holds a name, a project-relative directory, a temporary directory
 * and the control unit itself. Adding, removing, replacing and renaming all go through that record
 * list, and the exposed ControlUnits list is rebuilt from it afterwards, so the records are the
 * source of truth. Adding and removing also create or delete the matching folders under the
 * project and temporary project folders, after checking that the paths resolve inside both. XML
 * serialization writes only the profile names and the record array, and reading the array back
 * replays AddControlUnit for each record. Statistics are rebuilt per control unit by walking its
 * legacy and automatic configurations and tallying channels, package quantities, power and devices
 * into a fresh statistics object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using CategoryGroupConfiguration = MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup.ICategoryGroupConfiguration;
using ChannelPackage = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.IChannelPackage;
using ProductPackage = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.IProductPackage;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Plant
{
    /// <summary>
    /// This class is the representation of a plant in the AppConverter.
    /// </summary>
    [XmlRoot("Plant")]
    public class PlantDataModel : DynamicPropertyList, IPlant
    {
        #region Properties

        /// <summary>
        /// Delegate for when a plant has been updated.
        /// </summary>
        private PlantUpdatedDelegate _plantUpdatedDelegate = null;
        /// <summary>
        /// File hash, useful for versionning.
        /// </summary>
        private string hash;
        /// <summary>
        /// Version of the plant.
        /// </summary>
        private string version;
        /// <summary>
        /// Name of the plant.
        /// </summary>
        private string name;

        /// <summary>
        /// Property for the PlantUpdatedDelegate, allowing plant to notify upper layers.
        /// </summary>
        [XmlIgnore]
        public PlantUpdatedDelegate PlantUpdatedDelegate
        {
            // Holds whatever callback the caller supplies, including null; RaisePlantUpdate is the
            // only member of this class that invokes it.
            get { return _plantUpdatedDelegate; }
            set { _plantUpdatedDelegate = value; }
        }

        /// <summary>
        /// File hash of the plant.
        /// </summary>
        public String FileHash
        {
            // Carries no XmlIgnore or attribute marker, so XmlSerializer writes and reads it as a
            // child element by default; nothing in this class computes or checks the hash.
            get { return hash; }
            set { hash = value; }
        }

        /// <summary>
        /// Version of the plant.
        /// </summary>
        [XmlAttribute]
        public String Version
        {
            // Serialized as an attribute of the root Plant element and stored as given, with no
            // format check.
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Name of the plant.
        /// </summary>
        [XmlElement]
        public String Name
        {
            // Set by RenamePlant; the setter itself accepts null or empty names.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Control units of the plant.
        /// </summary>
        private List<IControlUnit> _controlUnits = new List<IControlUnit>();
        /// <summary>
        /// File information of the control units of the plant.
        /// </summary>
        private List<IControlUnitFileInfo> _controlUnitFileInfoList = new List<IControlUnitFileInfo>();
        /// <summary>
        /// Software configuration of the plant.
        /// </summary>
        private ISoftwareConfiguration _softwareConfiguration = null;
        /// <summary>
        /// Control network of the plant.
        /// </summary>
        private IControlNetwork _controlNetwork = null;

        /// <summary>
        /// Index for control unit, not designing the plant index but this number increase each time a control unit is inserted.
        /// </summary>
        private int _controlUnitIndex = 0;

        /// <summary>
        /// Control network of the plant.
        /// </summary>
        [XmlIgnore]
        public IControlNetwork ControlNetwork
        {
            // Excluded from XML; only ControlNetworkProfileName is persisted, so the network
            // object's other settings are not written by this class.
            get
            {
                return _controlNetwork;
            }
            set
            {
                // Null assignments are ignored, so once ResetPlant has run in the constructor the
                // field stays non-null; the profile-name property below relies on this when it
                // dereferences it.
                if (value != null)
                    _controlNetwork = value;
            }
        }

        /// <summary>
        /// Control network profile name of the plant.
        /// </summary>
        [XmlElement]
        public string ControlNetworkProfileName
        {
            get
            {
                // Returns null both when no profile is attached and when the attached profile has
                // an empty name, so XmlSerializer omits the element in either case.
                if (_controlNetwork.Profile != null && !String.IsNullOrEmpty(_controlNetwork.Profile.Name))
                    return _controlNetwork.Profile.Name;
                else
                    return null;
            }
            set
            {
                // An empty name, or one not found among the writable Network profiles, clears the
                // profile rather than keeping the old one; the same happens when XML
                // deserialization reads an unknown name.
                if (!string.IsNullOrEmpty(value) && ProfileManager.Instance.ProfileExists(value, "Network", Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS))
                {
                    _controlNetwork.Profile = ProfileManager.Instance.GetProfile(value, "Network", false, Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
                }
                else
                    _controlNetwork.Profile = null;
            }
        }

        /// <summary>
        /// Software configuration of the plant.
        /// </summary>
        [XmlIgnore]
        public ISoftwareConfiguration SoftwareConfiguration
        {
            get
            {
                return _softwareConfiguration;
            }
            set
            {
                // As with ControlNetwork, null is ignored so SoftwareConfigurationProfileName can
                // always dereference the field.
                if (value != null)
                    _softwareConfiguration = value;
            }
        }

        /// <summary>
        /// Software configuration profile name of the plant.
        /// </summary>
        [XmlElement]
        public string SoftwareConfigurationProfileName
        {
            get
            {
                // Same rule as the network profile name: null when there is no profile or its name
                // is empty.
                if (_softwareConfiguration.Profile != null && !String.IsNullOrEmpty(_softwareConfiguration.Profile.Name))
                    return _softwareConfiguration.Profile.Name;
                else
                    return null;
            }
            set
            {
                // Looks the name up among writable Software profiles; an empty or unknown name
                // sets the profile to null.
                if (!string.IsNullOrEmpty(value) && ProfileManager.Instance.ProfileExists(value, "Software", Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS))
                {
                    _softwareConfiguration.Profile = ProfileManager.Instance.GetProfile(value, "Software", false, Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
                }
                else
                    _softwareConfiguration.Profile = null;
            }
        }

        /// <summary>
        /// List of the Control units of the plant.
        /// </summary>
        [XmlIgnore]
        public List<IControlUnit> ControlUnits
        {
            get
            {
                // Has no setter and returns the current list instance. UpdateControlUnitList
                // replaces that instance after each AddControlUnit, RemoveControlUnit,
                // UpdateControlUnit and ResetPlant, so a caller keeping this reference sees an
                // outdated snapshot. Items added to the list directly are dropped at the next
                // rebuild.
                return _controlUnits;
            }
        }

        /// <summary>
        /// List of the IControlUnitFileInfo.
        /// </summary>
        [XmlIgnore]
        public List<IControlUnitFileInfo> ControlUnitManifests
        {
            get
            {
                return this._controlUnitFileInfoList;
            }

            set
            {
                // Replacing the record list here does not rebuild ControlUnits, so the two lists
                // differ until the next call that runs UpdateControlUnitList.
                this._controlUnitFileInfoList = value;
            }
        }

        /// <summary>
        /// Serialization property doing a cast to be serialized.
        /// </summary>
        [XmlArray("ControlUnits")]
        public ControlUnitFileInfoDataModel[] SerializedControlUnitManifests
        {
            get
            {
                // Every record must be a ControlUnitFileInfoDataModel; Cast throws
                // InvalidCastException on any other IControlUnitFileInfo implementation, and
                // serialization then fails.
                return this._controlUnitFileInfoList.Cast<ControlUnitFileInfoDataModel>().ToArray();
            }
            set
            {
                // A null array replaces the record list with an empty one without rebuilding
                // ControlUnits.
                if (value == null)
                    this._controlUnitFileInfoList = new List<IControlUnitFileInfo>();
                else
                {
                    // Each stored record is replayed through AddControlUnit with a new control
                    // unit carrying only the stored name and directory. Duplicate names and paths
                    // outside the project folders therefore throw, both folders are created, and
                    // records already in the list are kept. The deserialized record objects
                    // themselves are not stored.
                    foreach (ControlUnitFileInfoDataModel manifest in value)
                        AddControlUnit(new ControlUnitDataModel() {Name = manifest.Name}, null, manifest.Directory);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public PlantDataModel()
        {
            // The reset gives the new plant a fresh software configuration and control network,
            // which the profile-name properties need because they dereference both without a null
            // check.
            ResetPlant();
        }

        /// <summary>
        /// Constructor with PlantUpdatedDelegate.
        /// </summary>
        /// <param name="delegateMethod">Delegate for when a plant has been updated.</param>
        public PlantDataModel(PlantUpdatedDelegate delegateMethod)
        {
            // The delegate is set before the reset; ResetPlant does not invoke it.
            PlantUpdatedDelegate = delegateMethod;
            ResetPlant();
        }

        /// <summary>
        /// Clean all elements of the plant.
        /// </summary>
        public void ResetPlant()
        {
            // Replaces both configurations with new default objects, discarding any attached
            // profiles.
            _softwareConfiguration = new ControlUnit.SoftwareConfiguration();
            _controlNetwork = new Product.ControlNetwork();
            // Only the in-memory records are cleared; the control-unit folders on disk are left in
            // place. _controlUnitIndex is not reset, so later generated directory names continue
            // from the previous count.
            _controlUnitFileInfoList.Clear();
            // Rebuilds ControlUnits as an empty list so it matches the cleared records.
            UpdateControlUnitList();
        }

        /// <summary>
        /// Create a unique name for a control unit.
        /// </summary>
        /// <returns>Control unit name.</returns>
        public string GenerateUniqueName()
        {
            // Counting starts at 1, so the first candidate is the prefix followed by a space and
            // 1.
            int i = 1;
            bool foundName;
            string name;

            do
            {
                name = string.Format("{0} {1}", Constants.DEFAULT_CONTROL_UNIT_NAME_PREFIX, i++);
                // Checks names in the record list, the same list AddControlUnit checks for
                // duplicates, so a returned name passes that check if used straight away. Example:
                // with suffixes 1 and 3 taken, the loop tries 1, then 2, finds 2 free and returns
                // it.
                foundName = _controlUnitFileInfoList.Any(c => c.Name == name);
            } while (foundName);

            return name;
        }

        /// <summary>
        /// Rename the plant.
        /// </summary>
        /// <param name="newName">New name for the plant.</param>
        public void RenamePlant(string newName)
        {
            // The assertion runs only in debug builds; in release an empty or null name is stored
            // as given.
            Debug.Assert(!String.IsNullOrEmpty(newName), "Specified name is null");

            Name = newName;
        }
        /// <summary>
        /// Add a control unit to the plant.
        /// </summary>
        /// <param name="controlUnit">ControlUnit to add.</param>
        /// <returns>True when the control unit has been added.</returns>
        public bool AddControlUnit(IControlUnit controlUnit, IControlUnitFileInfo fileInfo = null, string directory = null)
        {
            // controlUnit must not be null; this assertion only runs in debug builds.
            Debug.Assert(controlUnit != null);

            // Names must be unique across the records; a duplicate throws instead of returning
            // false, so whenever the method returns, the result is true.
            if (_controlUnitFileInfoList.Any(c => c.Name == controlUnit.Name))
                throw new InvalidOperationException(String.Format("The plant contains already a control unit named '{0}'.", controlUnit.Name));

            // A caller-supplied record is filled in and used, but is not appended to the list
            // below; only a record created here is appended.
            IControlUnitFileInfo retFileInfo = fileInfo ?? new ControlUnitFileInfoDataModel();

            // Without an explicit directory, the name generated from the current _controlUnitIndex
            // is used.
            string controlUnitDirectory = directory ?? this.GetControlUnitDirectoryName();

            // The directory must resolve inside both the project folder and the temporary project
            // folder. A plain relative name passes, while a path climbing out with '..' or an
            // absolute path elsewhere throws before any state changes.
            if (!IsInsideFolder(ApplicationContext.Environment.ProjectFolder, controlUnitDirectory) ||
                !IsInsideFolder(ApplicationContext.Environment.TmpProjectFolder, controlUnitDirectory))
                throw new InvalidOperationException(String.Format("The control unit directory '{0}' is not located inside the project folder.", controlUnitDirectory));

            retFileInfo.Name = controlUnit.Name;
            retFileInfo.Directory = controlUnitDirectory;
            // Path.Combine returns its second argument unchanged when that argument is absolute; a
            // relative directory ends up under the temporary project folder.
            retFileInfo.TemporaryDirectory = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, retFileInfo.Directory);
            retFileInfo.ControlUnit = controlUnit;

            if (fileInfo == null)
                this._controlUnitFileInfoList.Add(retFileInfo);

            // ControlUnits is rebuilt before the folders are created, so if folder creation
            // throws, the unit is already listed.
            this.UpdateControlUnitList();

            // Create the temporary directory for the control unit
            Directory.CreateDirectory(retFileInfo.TemporaryDirectory);

            // Create the control unit directory in the current project
            Directory.CreateDirectory(Path.Combine(ApplicationContext.Environment.ProjectFolder, retFileInfo.Directory));

            // The counter advances after every successful add, including adds with an explicit
            // directory such as those replayed from XML.
            _controlUnitIndex++;

            // Then skips forward past any index whose generated directory a record already uses.
            // Example: index 0 becomes 1; if a loaded record already uses the name for 1, the loop
            // moves on to 2.
            while (_controlUnitFileInfoList.Any(c => c.Directory == this.GetControlUnitDirectoryName()))
                _controlUnitIndex++;

            return true;
        }

        /// <summary>
        /// Remove a control unit from the plant.
        /// </summary>
        /// <param name="controlUnit">ControlUnit to remove.</param>
        public void RemoveControlUnit(IControlUnit controlUnit)
        {
            // Get control unit 

            IControlUnitFileInfo controlUnitFileInfo = _controlUnitFileInfoList.FirstOrDefault(c => c.ControlUnit == controlUnit);

            // Units are matched by reference, not by name; an unknown unit is ignored without
            // error.
            if (controlUnitFileInfo == null)
                return;

            // The stored relative directory is checked against the project folder, and the
            // absolute temporary directory against the temporary project folder, before anything
            // is deleted.
            if (!IsInsideFolder(ApplicationContext.Environment.ProjectFolder, controlUnitFileInfo.Directory) ||
                !IsInsideFolder(ApplicationContext.Environment.TmpProjectFolder, controlUnitFileInfo.TemporaryDirectory))
                throw new InvalidOperationException(String.Format("The control unit directory '{0}' is not located inside the project folder.", controlUnitFileInfo.Directory));

            // Remove control unit directory in the current project
            Directory.Delete(Path.Combine(ApplicationContext.Environment.ProjectFolder, controlUnitFileInfo.Directory), true);

            // Remove temporary directory for the control unit
            Directory.Delete(controlUnitFileInfo.TemporaryDirectory, true);

            // Both folders are deleted recursively before the record is dropped. If a deletion
            // throws, for example because a folder no longer exists, the record and ControlUnits
            // stay unchanged.
            this._controlUnitFileInfoList.RemoveAll(c => c.ControlUnit == controlUnit);

            this.UpdateControlUnitList();
        }

        /// <summary>
        /// Replace a control unit of the plant.
        /// </summary>
        /// <param name="oldControlUnit">Control unit to replace.</param>
        /// <param name="newControlUnit">Replacing control unit.</param>
        /// <returns>True if the control unit has been replaced, else False.</returns>
        public bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit)
        {
            Debug.Assert(oldControlUnit != null);
            Debug.Assert(newControlUnit != null);

            try
            {
                // The record is found by reference to the old unit and keeps its name and
                // directories, so the new unit takes over the old unit's folder and record name
                // even if its own Name differs.
                var controlUnitFileInfo = this._controlUnitFileInfoList.FirstOrDefault(c => c.ControlUnit == oldControlUnit);
                if (controlUnitFileInfo == null)
                    return false;

                controlUnitFileInfo.ControlUnit = newControlUnit;

                this.UpdateControlUnitList();
            }
            catch
            {
                // Any exception during the swap or the rebuild is caught and reported as false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Update global statistics of the plant.
        /// </summary>
        public void UpdateStatistics()
        {
            // Recomputes statistics for every unit in ControlUnits; each call replaces that unit's
            // Statistics object.
            foreach (var controlUnit in _controlUnits)
                UpdateControlUnitStatistics(controlUnit);
        }

        /// <summary>
        /// Get statistics of a control unit.
        /// </summary>
        /// <returns></returns>
        public IConfigurationStatistics GetControlUnitStatistics(IControlUnit controlUnit)
        {
            Debug.Assert(controlUnit != null);

            // Returns whatever the last UpdateControlUnitStatistics call stored on the unit,
            // without recomputing it.
            return controlUnit.Statistics;
        }

        /// <summary>
        /// Update the control unit list.
        /// </summary>
        private void UpdateControlUnitList()
        {
            // Builds a new list in record order each time, which is why references to the previous
            // ControlUnits list stop reflecting changes.
            this._controlUnits = _controlUnitFileInfoList.Select(c => c.ControlUnit).ToList();
        }

        /// <summary>
        /// Compute statistics with the quantity of items in a manual product category group.
        /// </summary>
        /// <param name="statistics"></param>
        /// <param name="group">CategoryGroupConfiguration.</param>
        /// <param name="quantity">Quantity of category.</param>
        /// <param name="areaTypeName">Area type name.</param>
        private void ComputeGlobalQuantityStatistics(IConfigurationStatistics statistics, CategoryGroupConfiguration group, int quantity, string areaTypeName)
        {
            // Maps the group name to one of the four configured I/O tallies for the area and adds
            // the quantity. Example: group DigitalACInput with quantity 24 in area Local adds 24
            // to ConfiguredDigitalInputCounts for Local.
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
                // These groups, and any unlisted group name, leave the statistics unchanged.
                case "CountingInput":
                    break;
                case "Motion":
                    break;  
                case "ThirdParty":
                    break;  
                case "EthernetCommunication":
                    break;  
                case "MotorControl":
                    break;  
                case "Other":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Compute the statistics with a package
        /// </summary>
        /// <param name="statistics"></param>
        /// <param name="packageField"></param>
        /// <param name="areaTypeName"></param>
        private void ComputePackageStatistics<TPackage>(IConfigurationStatistics statistics, Interface.AutoConfiguration.Field.IPackageField<TPackage> packageField, string areaTypeName) where TPackage : IProductPackage
        {
            // Hidden fields, zero quantities and objects that are not modules contribute nothing.
            if (!packageField.IsVisible || packageField.Value.Quantity == 0 || !(packageField.Value.Object is IModule))
                return;

            // Unlike the legacy walk, these tallies add the package quantity, not the module's
            // channel number.
            if (packageField.Value.Object is IMXXModule)
            {
                var module = (IMXXModule) packageField.Value.Object;
                // IOType picks input, output or both, and Type picks digital or analog; a mixed
                // module counts once in input and once in output. Example: a package of 2 mixed
                // digital modules in area Local adds 2 to both the digital input and digital
                // output counts for Local.
                switch (module.IOType)
                {
                    case "INPUT_MODULE":
                        if (module.Type == "DIGITAL_MODULE")
                            statistics.ConfiguredDigitalInputCounts[areaTypeName] += packageField.Value.Quantity;

                        if (module.Type == "ANALOGIC_MODULE" || module.Type == "HART_ANALOGIC_MODULE")
                            statistics.ConfiguredAnalogInputCounts[areaTypeName] += packageField.Value.Quantity;

                        break;
                    case "OUTPUT_MODULE":
                        if (module.Type == "DIGITAL_MODULE")
                            statistics.ConfiguredDigitalOutputCounts[areaTypeName] += packageField.Value.Quantity;

                        if (module.Type == "ANALOGIC_MODULE" || module.Type == "HART_ANALOGIC_MODULE")
                            statistics.ConfiguredAnalogOutputCounts[areaTypeName] += packageField.Value.Quantity;

                        break;
                    case "MIXT_MODULE":
                        if (module.Type == "DIGITAL_MODULE")
                        {
                            statistics.ConfiguredDigitalInputCounts[areaTypeName] += packageField.Value.Quantity;
                            statistics.ConfiguredDigitalOutputCounts[areaTypeName] += packageField.Value.Quantity;
                        }

                        if (module.Type == "ANALOGIC_MODULE")
                        {
                            statistics.ConfiguredAnalogInputCounts[areaTypeName] += packageField.Value.Quantity;
                            statistics.ConfiguredAnalogOutputCounts[areaTypeName] += packageField.Value.Quantity;
                        }

                        break;
                }

                // This switch runs independently of the first, so a HART analog input module adds
                // to both the analog input count and the expert module count.
                switch (module.Type)
                {
                    case "ASI_COMMUNICATION_MODULE":
                        statistics.ConfiguredCommunicationModuleCounts[areaTypeName] += packageField.Value.Quantity;
                        break;
                    case "ETHERNET_COMMUNICATION_MODULE":
                    case "MODBUS_ETHERNET_GATEWAY_COMMUNICATION_MODULE":
                    case "ETHERNET_FIBER_COMMUNICATION_MODULE":
                    case "WIFI_ETHERNET_COMMUNICATION_MODULE":
                        statistics.ConfiguredCommunicationModuleCounts[areaTypeName] += packageField.Value.Quantity;
                        break;
                    case "MODBUS_GATEWAY_COMMUNICATION_MODULE":
                    case "SSI_ENCODER_MODULE":
                    case "COUNTING_MODULE":
                    case "CANOPEN_COMMUNICATION_MODULE":
                    case "MOTION_MODULE":
                    case "HART_ANALOGIC_MODULE":
                        statistics.ConfiguredExpertModuleCounts[areaTypeName] += packageField.Value.Quantity;
                        break;
                    default:
                        break;
                }
            }
            else if (packageField.Value.Object is ISTBModule)
            {
                var module = (ISTBModule)packageField.Value.Object;

                // STB modules are always tallied under the Distributed key, whatever area the
                // package belongs to.
                switch (module.Type)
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
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Update statistics of a control unit.
        /// </summary>
        /// <param name="controlUnit">Control unit to update</param>
        /// <param name="inGeneration">Specify if the application is in generation</param>
        /// <returns></returns>
        public IConfigurationStatistics UpdateControlUnitStatistics(IControlUnit controlUnit, bool inGeneration = false)
        {
            // A new statistics object is attached to the unit before any counting, so earlier
            // figures are discarded; if a lookup throws partway, the unit keeps partly filled
            // statistics.
            IConfigurationStatistics statistics = new ConfigurationStatistics();
            controlUnit.Statistics = statistics;

            // Check old configuration
            if (controlUnit.OldConfiguration != null)
            {
                // For the legacy configuration, I/O counts come from each catalog module's channel
                // number, and power is summed for every module found in the catalog.
                ILegacyConfiguration configuration = controlUnit.OldConfiguration;

                foreach (IConfBus bus in configuration.Bus)
                {
                    // Compute information for modules
                    if (bus.Drop != null)
                    {
                        // Drops on the bus named BusRIODIO are tallied under Remote, and drops on
                        // all other buses under Local.
                        foreach (IConfDrop drop in bus.Drop)
                        {
                            // Get Setup Location of the Drop
                            string setupLocation = bus.Name == "BusRIODIO" ? "Remote" : "Local";

                            foreach (IConfRack rack in drop.Rack)
                            {
                                foreach (IConfModule module in rack.Module)
                                {
                                    // References that the PAC catalog resolves to null are
                                    // skipped, adding neither power nor counts.
                                    IMXXModule productModule = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IMXXModule>(module.Ref);

                                    if (productModule == null)
                                        continue;

                                    // Update power
                                    statistics.PowerConsumption += productModule.PowerConsumption;

                                    // A CPU module adds its power but no I/O counts; when several
                                    // CPUs are present, the last one read is kept.
                                    if (productModule.Type == "CPU_MODULE")
                                    {
                                        statistics.CPU = productModule;
                                        continue;
                                    }

                                    // Example: a 16-channel digital input module in a drop on
                                    // BusRIODIO adds 16 to DigitalInputCounts under Remote, and a
                                    // mixed analog module with 8 channels adds 8 to both analog
                                    // input and analog output under its location.
                                    switch (productModule.IOType)
                                    {
                                        case "INPUT_MODULE":
                                            switch (productModule.Type)
                                            {
                                                case "DIGITAL_MODULE":
                                                    statistics.DigitalInputCounts[setupLocation] += productModule.ChannelNumber;
                                                    break;
                                                case "ANALOGIC_MODULE":
                                                case "HART_ANALOGIC_MODULE":
                                                    statistics.AnalogInputCounts[setupLocation] += productModule.ChannelNumber;
                                                    break;
                                                default:
                                                    break;
                                            }
                                            break;

                                        case "OUTPUT_MODULE":
                                            switch (productModule.Type)
                                            {
                                                case "DIGITAL_MODULE":
                                                    statistics.DigitalOutputCounts[setupLocation] += productModule.ChannelNumber;
                                                    break;
                                                case "ANALOGIC_MODULE":
                                                case "HART_ANALOGIC_MODULE":
                                                    statistics.AnalogOutputCounts[setupLocation] += productModule.ChannelNumber;
                                                    break;
                                                default:
                                                    break;
                                            }
                                            break;

                                        case "MIXT_MODULE":
                                            if (productModule.Type == "DIGITAL_MODULE")
                                            {
                                                statistics.DigitalInputCounts[setupLocation] += productModule.ChannelNumber;
                                                statistics.DigitalOutputCounts[setupLocation] += productModule.ChannelNumber;
                                            }

                                            if (productModule.Type == "ANALOGIC_MODULE")
                                            {
                                                statistics.AnalogInputCounts[setupLocation] += productModule.ChannelNumber;
                                                statistics.AnalogOutputCounts[setupLocation] += productModule.ChannelNumber;
                                            }

                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Compute information for devices
                    foreach (IConfIsland island in bus.Island)
                    {
                        // The first island of each area adds that area with a count of 0 before its
                        // modules are read. Island statistics are keyed by IslandKey, and a later
                        // island with the same key replaces an earlier one.
                        if (!statistics.ModuleCounts.ContainsKey(island.AreaName))
                            statistics.ModuleCounts.Add(island.AreaName, 0);
                        statistics.AreaStatistics[island.IslandKey] = new IslandStatistics {Length = island.Length, NbModulesConfigured = island.NbModulesConfigured};
                        // Island modules are looked up the same way and always tallied under
                        // Distributed, with HART expert modules counted as analog inputs.
                        foreach (IConfSegment segment in island.Segment)
                        {
                            foreach (IConfSTBModule module in segment.Module)
                            {
                                ISTBModule productModule = CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<ISTBModule>(module.Ref);

                                if (productModule == null)
                                    continue;

                                // Update power
                                statistics.PowerConsumption += productModule.PowerConsumption;

                                switch (productModule.Type)
                                {
                                    case "DIGITAL_INPUT":
                                        statistics.DigitalInputCounts["Distributed"] += productModule.ChannelNumber;
                                        break;
                                    case "DIGITAL_OUTPUT":
                                        statistics.DigitalOutputCounts["Distributed"] += productModule.ChannelNumber;
                                        break;
                                    case "ANALOG_INPUT":
                                        statistics.AnalogInputCounts["Distributed"] += productModule.ChannelNumber;
                                        break;
                                    case "ANALOG_OUTPUT":
                                        statistics.AnalogOutputCounts["Distributed"] += productModule.ChannelNumber;
                                        break;
                                    case "HART_EXPERT_MODULE":
                                        statistics.AnalogInputCounts["Distributed"] += productModule.ChannelNumber;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }

                // Calcul device statistics
                if (configuration.NetworkBus != null && configuration.NetworkBus.BusList != null)
                {
                    // Devices are tallied per catalog name of their profile, and every bus adds
                    // one to the count for its bus type, even when it has no devices.
                    foreach (IConfNetworkBus bus in configuration.NetworkBus.BusList)
                    {
                        // Compute information for devices
                        if (bus.DeviceList != null && bus.DeviceList.DeviceList != null)
                        {
                            foreach (IConfPackage device in bus.DeviceList.DeviceList)
                            {
                                // The profile is looked up by name with an empty type string;
                                // devices whose profile is not found are not counted.
                                IProfile profile = ProfileManager.Instance.GetProfile(device.ProfileName, "", false, Interface.Manager.Enum.ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);

                                if (profile != null)
                                {
                                    // The first device of a catalog creates the entry and later
                                    // ones add their quantity. Example: two devices of one catalog
                                    // with quantities 3 and 2 give 5.
                                    if (statistics.DevicesCount.Keys.Contains(profile.CatalogName))
                                        statistics.DevicesCount[profile.CatalogName] += device.Quantity;
                                    else
                                    {
                                        statistics.DevicesCount.Add(profile.CatalogName, device.Quantity);
                                    }
                                }
                            }
                        }

                        statistics.NetworkBusCounts[bus.EnumType]++;
                    }
                }
            }

            // Automatic configuration is tallied into the same statistics object, so a unit with
            // both configurations gets summed power plus both the legacy and the configured
            // counts.
            if (controlUnit.AutomaticConfiguration != null)
            {
                // Add the CPU power consumption
                if (controlUnit.AutomaticConfiguration.CPU != null)
                {
                    // Only the CPU's power is added on this path; package tallies below add counts
                    // but no power.
                    statistics.PowerConsumption += controlUnit.AutomaticConfiguration.CPU.PowerConsumption;
                    statistics.ConfiguredCPU = controlUnit.AutomaticConfiguration.CPU;
                }
                
                foreach (var areaConfiguration in controlUnit.AutomaticConfiguration.Areas)
                {
                    foreach (var categoryGroup in areaConfiguration.CategoryGroups)
                    {
                        foreach (var category in categoryGroup.Categories)
                        {
                            // Hidden categories are skipped before their kind is examined.
                            if (!category.IsVisible)
                                continue;
                            
                            if (category is Interface.AutoConfiguration.Category.IAutomaticChannelPackageListCategoryModel)
                            {
                                var productCategoryModel = (Interface.AutoConfiguration.Category.IAutomaticChannelPackageListCategoryModel)category;

                                // In Automatic mode the category contributes one global count
                                // through its group name. In any other mode, including a missing
                                // mode field, each product package is tallied by module type.
                                if (productCategoryModel.AutomaticGenerationProfileField != null && productCategoryModel.AutomaticGenerationProfileField.Value == "Automatic")
                                {
                                    this.ComputeGlobalQuantityStatistics(statistics, categoryGroup, productCategoryModel.GlobalCountField.Value, areaConfiguration.Name);
                                }
                                else
                                {
                                    foreach (var packageField in productCategoryModel.ProductCountList.Value)
                                        this.ComputePackageStatistics(statistics, packageField, areaConfiguration.Name);
                                }
                            }
                            else if (category is Interface.AutoConfiguration.Category.IAutomaticChannelPackageSegmentListCategoryModel)
                            {
                                var productCategoryModel = (Interface.AutoConfiguration.Category.IAutomaticChannelPackageSegmentListCategoryModel)category;

                                if (productCategoryModel.AutomaticGenerationProfileField != null && productCategoryModel.AutomaticGenerationProfileField.Value == "Automatic")
                                {
                                    // In Automatic mode each segment's global quantity is added
                                    // separately; three segments of 8 give 24 for the group.
                                    foreach (var segment in productCategoryModel.SegmentListField.Value)
                                        this.ComputeGlobalQuantityStatistics(statistics, categoryGroup, segment.GlobalQuantity, areaConfiguration.Name);
                                }
                                else
                                {
                                    // The manual path tolerates a missing segment list and then
                                    // adds nothing.
                                    if (productCategoryModel.SegmentListField != null)
                                    {
                                        foreach (var segment in productCategoryModel.SegmentListField.Value)
                                            foreach (var packageField in segment.Value)
                                                this.ComputePackageStatistics(statistics, packageField, areaConfiguration.Name);
                                    }
                                }
                            }
                            else
                            {
                                // Any other category is scanned field by field; only the four
                                // package list and segment list field types are counted, and other
                                // fields are ignored.
                                foreach (var fieldModel in category.Fields.Values)
                                {
                                    if (fieldModel is Interface.AutoConfiguration.Field.IProductPackageListField)
                                    {
                                        foreach (var packageField in ((Interface.AutoConfiguration.Field.IProductPackageListField)fieldModel).Value)
                                            this.ComputePackageStatistics(statistics, packageField, areaConfiguration.Name);
                                    }
                                    else if (fieldModel is Interface.AutoConfiguration.Field.IChannelPackageListField)
                                    {
                                        foreach (var packageField in ((Interface.AutoConfiguration.Field.IChannelPackageListField)fieldModel).Value)
                                            this.ComputePackageStatistics(statistics, packageField, areaConfiguration.Name);
                                    }
                                    else if (fieldModel is Interface.AutoConfiguration.Field.IProductPackageSegmentListField)
                                    {
                                        foreach (var segment in ((Interface.AutoConfiguration.Field.IProductPackageSegmentListField)fieldModel).Value)
                                            foreach (var packageField in segment.Value)
                                                this.ComputePackageStatistics(statistics, packageField, areaConfiguration.Name);
                                    }
                                    else if (fieldModel is Interface.AutoConfiguration.Field.IChannelPackageSegmentListField)
                                    {
                                        foreach (var segment in ((Interface.AutoConfiguration.Field.IChannelPackageSegmentListField)fieldModel).Value)
                                            foreach (var packageField in segment.Value)
                                                this.ComputePackageStatistics(statistics, packageField, areaConfiguration.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns the same object that was stored on the unit at the start.
            return statistics;
        }
        #endregion

        #region IPlant Members

        #region Utilities

        /// <summary>
        /// Return list of all control units of the Plant.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IControlUnit> GetControlUnits()
        {
            // Returns the current ControlUnits list instance itself rather than a copy, so it
            // stops reflecting changes after the next rebuild.
            return _controlUnits;
        }

        /// <summary>
        /// Return number of control units in the Plant.
        /// </summary>
        /// <returns></returns>
        public int GetControlUnitCount()
        {
            // Matches the record count after each rebuild, but not after the record list is
            // replaced through ControlUnitManifests.
            return _controlUnits.Count;
        }

        /// <summary>
        /// Renames a control unit of the plant.
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool RenameControlUnit(string oldName, string newName)
        {
            // Failures are logged and reported as false rather than thrown, unlike AddControlUnit.
            IControlUnitFileInfo controlUnitFileInfo = _controlUnitFileInfoList.FirstOrDefault(c => c.Name == oldName);

            if (controlUnitFileInfo == null)
            {
                ApplicationContext.Logger.Error("The plant does not contain a control unit named '{0}'.", oldName);
                return false;
            }
            // Renaming a unit to its current name also fails here, because that name is already
            // present among the records.
            if (this._controlUnitFileInfoList.Any(c => c.Name == newName))
            {
                ApplicationContext.Logger.Error("The plant contains already a control unit named '{0}'.", newName);
                return false;
            }
            
            // Both the record name and the unit's own Name are updated so later lookups and
            // serialization agree; the directory is kept, and ControlUnits needs no rebuild
            // because it holds the same unit object.
            controlUnitFileInfo.Name = newName;
            controlUnitFileInfo.ControlUnit.Name = newName;

            return true;
        }
        #endregion

        #region EventHandling

        /// <summary>
        /// Raised when a plant is updated.
        /// </summary>
        public void RaisePlantUpdate()
        {
            // Does nothing when no delegate is set; otherwise the delegate is called synchronously
            // with no arguments.
            if (_plantUpdatedDelegate != null)
                _plantUpdatedDelegate();
        }
        #endregion
        #endregion

        #region Static Method + Variables

        /// <summary>
        /// Method to a control unit directory name.
        /// </summary>
        /// <returns></returns>
        private string GetControlUnitDirectoryName()
        {
            // Joins the prefix with the current counter; AddControlUnit advances the counter past
            // names already taken.
            return Constants.CONTROL_UNIT_DIRECTORY_PREFIX + _controlUnitIndex;
        }

        /// <summary>
        /// Check that a directory resolves to a location below a base folder.
        /// </summary>
        /// <param name="baseFolder">Base folder.</param>
        /// <param name="directory">Directory, relative to the base folder or absolute.</param>
        /// <returns>True when the directory is located below the base folder.</returns>
        private static bool IsInsideFolder(string baseFolder, string directory)
        {
            // A null or empty directory is never considered inside.
            if (string.IsNullOrEmpty(directory))
                return false;

            // The base is made absolute, with an empty base meaning the current directory, and
            // ends with exactly one separator. A sibling folder whose name merely starts with the
            // base name therefore fails: with base /work/proj, /work/proj2/x does not start with
            // /work/proj/.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Path.Combine keeps an absolute directory as is and GetFullPath resolves '..'
            // segments, so base /work/proj with ../other resolves to /work/other and is rejected.
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder ?? string.Empty, directory));

            // The prefix comparison ignores case.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
