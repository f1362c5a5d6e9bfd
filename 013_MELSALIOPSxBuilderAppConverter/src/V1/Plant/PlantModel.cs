using MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Resources;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using V3 = MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration;



namespace MELSALIO.PSxBuilder.AppConverter.V1.Plant
{
    /// <summary>
    /// Plant model definition
    /// </summary>
    public class PlantModel : Interface.Plant.IPlantModel
    {
        #region Class members


        public static readonly ILogger Log = ApplicationContext.Logger;



        /// <summary>
        /// Default plant name
        /// </summary>
        public const string DEFAULT_PLANT_NAME_PREFIX = "Plant";


        /// <summary>
        /// File name of the file that manage plant serialization.
        /// </summary>
        public const string INDEX_FILE_NAME = "Plant.xml";

        /// <summary>
        /// Name of the directory containing the embedded resources
        /// </summary>
        public const string EMBEDDED_RESOURCE_DIRECTORY = "Resources";

        /// <summary>
        /// Search pattern for embedded resources
        /// </summary>
        public const string EMBEDDED_RESOURCE_SEARCH_PATTERN = "*.xml";

        

        /// <summary>
        /// Get the directory prefix for a control unit
        /// </summary>
        public readonly string CONTROL_UNIT_DIRECTORY_PREFIX = Constants.CONTROL_UNIT_DIRECTORY_PREFIX;

        /// <summary>
        /// Get the default XAF file name for a control unit.
        /// </summary>
        public readonly string CONTROL_UNIT_XAF_FILE_NAME = Constants.UNITY_XAF_FILE_NAME;

        /// <summary>
        /// Get the default XAF file name for a generated xaf.
        /// </summary>
        public readonly string GENERATED_CONTROL_UNIT_XAF_FILE_NAME = Constants.GENERATED_XAF_FILE_NAME;

        /// <summary>
        /// Get the default XAC file name for a autoconfiguration file.
        /// </summary>
        public readonly string CONTROL_UNIT_XAC_FILE_NAME = Constants.AutoConfiguration_XAC_FILE;

        /// <summary>
        /// Environment instance
        /// </summary>
        IEnvironment _env = ApplicationContext.Environment;

        /// <summary>
        /// Control units list
        /// </summary>
        Dictionary<string, IControlUnit> _controlUnits = new Dictionary<string, IControlUnit>();

        /// <summary>
        /// Control unit's statistics
        /// </summary>
        Dictionary<IControlUnit, IConfigurationStatistics> _statisticsList = new Dictionary<IControlUnit, IConfigurationStatistics>();
        
        /// <summary>
        /// Plant instance
        /// </summary>
        IPlant _plant = null;

        /// <summary>
        /// Get the current version of the Plant model
        /// </summary>
        public readonly string CurrentVersion = Constants.XML_VERSION_01_00;

        #endregion

        /// <summary>
        /// Get the Data model
        /// </summary>
        public IPlant DataModel
        {
            // Lazily creates a fresh data model on first access, so reading this property before
            // any load yields an empty plant with a generated name instead of null.
            get
            {
                if (this._plant == null)
                {
                    if (!Create())
                    {
                        Debug.Assert(false);
                    }
                    Debug.Assert(_plant != null);
                }
                return _plant;
            }
        }
        /// <summary>
        /// Generate a unique name for the Control unit
        /// </summary>
        /// <returns></returns>
        public string GenerateUniqueName()
        {
            // Numbering starts at 1 and climbs until no key in the name cache matches, e.g. with
            // "Control unit 1" and "Control unit 2" taken the result is "Control unit 3". Gaps are
            // reused first.
            int index = 0;
            string name = null;

            do
            {
                name = string.Format("{0} {1}", "Control unit", ++index);
            } while (_controlUnits.ContainsKey(name));

            return name;
        }

        /// <summary>
        /// Create a new project
        /// </summary>
        /// <returns></returns>
        public bool Create()
        {

            _plant = new PlantDataModel();
            // The counter is static and pre-incremented, so each call in the process gets the next
            // number: the first plant is "Plant 1", the second "Plant 2", even across instances.
            _plant.Name = DEFAULT_PLANT_NAME_PREFIX + " " + ++_plantCount;
            return true;
        }
        /// <summary>
        /// Initialize from file
        /// </summary>
        /// <param name="configurationFileName"></param>
        /// <returns></returns>
        public bool Init(string configurationFileName)
        {
            // Always succeeds without reading the given file.
            return true;
        }

        /// <summary>
        /// Load No zip plant directory
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        public bool LoadFromDir(string directory)
        {
            Debug.Assert(!string.IsNullOrEmpty(directory), "Specified directory is null");

            // Verify the directory exist
            if (!Directory.Exists(directory))
            {
                Log.Error("The plant directory '{0}' does not exist.", directory);

                return false;
            }


            // A folder goes straight to InternalLoad, which treats any path that is not an
            // existing file as an already extracted project.
            return InternalLoad(directory);
            
        }

        /// <summary>
        /// Load a plant
        /// </summary>
        /// <param name="filePath">Path of the file</param>
        public bool Load(string filePath, IPlantOptions options = null)
        {

            Debug.Assert(!string.IsNullOrEmpty(filePath), "Specified file path is null");

            // Verify the file exist
            if (!File.Exists(filePath))
            {
                Log.Error("The plant file '{0}' does not exist.", filePath);

                return false;
            }






            // The options argument is accepted but not consulted here.
            return InternalLoad(filePath);

        }
        /// <summary>
        /// Load a Plant
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        bool InternalLoad(string filePath)
        {
            // An archive is extracted into the project folder, overwriting existing files; a
            // directory is read in place and that path becomes the root for every later lookup.
            string strTempPath = ApplicationContext.Environment.ProjectFolder;

            bool isFile = File.Exists(filePath);

            if (isFile)
            {
                // Extract all to project
                try
                {
                    ZipTool.Unzip(filePath, strTempPath, true);
                }
                catch
                {
                    Log.Error("Unable to load the plant '{0}' - Error while decompressing", filePath);

                    return false;
                }

            }
            else
            {
                strTempPath = filePath;
            }

            // The index file must sit at the root of the extracted or given folder; without it
            // nothing is loaded and the model stays as it was.
            string strDeserializedFilePath = Path.Combine(strTempPath, PlantModel.INDEX_FILE_NAME);

            if (!File.Exists(strDeserializedFilePath))
            {
                Log.Error("Unable to load the plant '{0}' - No index file", filePath);

                return false;
            }

            // Load the index
            PlantDataModel dataModel = null;

            try
            {
                var serializer = new XmlSerializer(typeof(PlantDataModel));
                using (XmlReader xmlReader = XmlReader.Create(strDeserializedFilePath))
                {
                    // Any failure while deserializing, including malformed XML, is turned into a
                    // logged false so the caller never sees the exception.
                    dataModel = (PlantDataModel)serializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                Log.Error("Unable to load file '{0}' - Error while deserializing 'Plant.xml'", filePath);

                return false;
            }

            // Verify version number

            if (dataModel.Version != null)
            {
                // A missing version is accepted as is; only a present value that differs from
                // CurrentVersion rejects the file.
                if (dataModel.Version != this.CurrentVersion)
                {
                    Log.Error("Cannot load file '{0}' - Version mismatch known = {1}, loaded = {2}", filePath, this.CurrentVersion, dataModel.Version);

                    return false;
                }
            }
            // Loads the manifest file
            int index = 0;
            // Each manifest's position selects its folder: the manifest at position 2 is read from
            // the control unit prefix plus "2".
            foreach (IControlUnitFileInfo controlUnitFileInfo in dataModel.ControlUnitManifests)
            {

                if (string.IsNullOrEmpty(controlUnitFileInfo.Name))
                {
                    // A nameless manifest is skipped without advancing the index, so the next
                    // manifest reuses this slot's directory number.
                    Log.Error("Control Unit #{0} have not a valid name.", index);
                    continue;
                }
                
                // On va chercher les control unit directory (EV1 (contenant les show et unity et EV2).
                var strControlUnitPath = Path.Combine(strTempPath, CONTROL_UNIT_DIRECTORY_PREFIX + index);

                // One missing unit folder aborts the whole load, but units already added to this
                // data model and to the name cache stay there.
                if (!Directory.Exists(strControlUnitPath))
                {
                    Log.Error("Unable to load the plant '{0}' - Directory '{1}' not found.", filePath, strControlUnitPath);

                    return false;
                }
                // copy theses control unit to Prject + TMP + EVx.
                FileTools.Copy(strControlUnitPath, Path.Combine(ApplicationContext.Environment.TmpProjectFolder, CONTROL_UNIT_DIRECTORY_PREFIX + index), true);



                // The directory also holds the legacy configuration file, read further down when
                // present.
                var xafFilePath = Path.Combine(strControlUnitPath, CONTROL_UNIT_XAF_FILE_NAME);
                var xacFilePath = Path.Combine(strControlUnitPath, CONTROL_UNIT_XAC_FILE_NAME);

                // Automatic configuration
                IControlUnitConfiguration automaticConfiguration = null;
                ILegacyConfiguration oldConfiguration = null;

                // Deserialize the potential autoconfiguration

                try
                {
                    // A missing or unreadable automatic configuration is logged and left null; the
                    // unit is still loaded.
                    var ser = new V3.ControlUnitConfigurationSerializer();
                    automaticConfiguration = ser.Deserialize(xacFilePath);
                }
                catch (Exception)
                {
                    automaticConfiguration = null;

                    Log.Error("Unable to deserialize '{0}'.", xacFilePath);
                }


                if (File.Exists(xafFilePath))
                {
                    var oldCfg = new ConfigurationModel();
                    var r = oldCfg.Load(xafFilePath);
                    // The cast assumes the legacy loader produced that concrete configuration
                    // type; the load result in r is not checked.
                    oldConfiguration = (ConfigurationV3)oldCfg.Conf;
                }

                ControlUnitDataModel controlUnit = new ControlUnitDataModel();
                controlUnit.Name = controlUnitFileInfo.Name;
                controlUnit.AutomaticConfiguration = automaticConfiguration;
                controlUnit.OldConfiguration = oldConfiguration;
                dataModel.ControlUnits.Add(controlUnit);


                // The indexer overwrites, so a duplicate name keeps only the last unit in the
                // cache while both remain in the data model list.
                _controlUnits[controlUnit.Name] = controlUnit;
                ++index;
            }
            // The model is replaced only after every manifest is processed, so an aborted load
            // keeps the previous plant.
            _plant = dataModel;

          

            return true;
        }



        /// <summary>
        /// Rename the plant.
        /// </summary>
        /// <param name="newName">New name of the plant.</param>
        public void RenamePlant(string newName)
        {
            Debug.Assert(!string.IsNullOrEmpty(newName), "Specified name is null");
            Debug.Assert(_plant != null, "Data model not created yet");

            _plant.Name = newName;
        }

        /// <summary>
        /// Add a control unit to the plant.
        /// </summary>
        /// <param name="controlUnit">Control unit to add.</param>
        public bool AddControlUnit(IControlUnit controlUnit)
        {
            Debug.Assert(controlUnit != null);
            Debug.Assert(_plant != null, "Model not created yet");

            _plant.ControlUnits.Add(controlUnit);
            // The unit is added to the list first because the tmp path is derived from its
            // position there. A duplicate name throws afterwards, leaving the unit in the list and
            // its folder created.
            Directory.CreateDirectory(Path.Combine(ApplicationContext.Environment.TmpProjectFolder, GetControlUnitTmpDirectoryPath(controlUnit)));
            if (_controlUnits.ContainsKey(controlUnit.Name))
                throw new InvalidOperationException(string.Format("The plant contains already a control unit named '{0}'.", controlUnit.Name));
            _controlUnits.Add(controlUnit.Name, controlUnit);
            return true;
        }
        /// <summary>
        /// Update a control unit to the plant.
        /// </summary>
        /// <param name="oldControlUnit">Control unit to replace.</param>
        /// <param name="newControlUnit">Control unit to add.</param>
        public bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit)
        {
            Debug.Assert(oldControlUnit != null);
            Debug.Assert(newControlUnit != null);
            Debug.Assert(_plant != null, "Model not created yet");

            try
            {
                // If the old unit is absent, IndexOf gives -1 and RemoveAt throws, which becomes
                // false. The name cache is not updated here.
                var index = _plant.ControlUnits.IndexOf(oldControlUnit);
                _plant.ControlUnits.RemoveAt(index);
                _plant.ControlUnits.Insert(index, newControlUnit);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Remove a control unit from the plant.
        /// </summary>
        /// <param name="controlUnit">Control unit to remove.</param>
        public void RemoveControlUnit(IControlUnit controlUnit)
        {
            // The working directory is resolved from the unit's list position, so it must run
            // before the unit is removed from the list below.
            var removedIndex = _plant.ControlUnits.IndexOf(controlUnit);
            Directory.Delete(GetControlUnitWorkingDirectoryPath(controlUnit), true);
            if (!_controlUnits.Remove(controlUnit.Name))
                throw new InvalidOperationException("The specified control unit was not found in the plant's cache.");
            // Units after the removed one shift down a position, so their folders are renamed to
            // match their new index.
            Directory.Delete(Path.Combine(ApplicationContext.Environment.TmpProjectFolder, GetControlUnitTmpDirectoryPath(controlUnit)), true);
            if (_plant.ControlUnits.Remove(controlUnit))
            {
                for (int i = removedIndex; i < _plant.ControlUnits.Count; ++i)
                {
                    ShiftControlUnitDirectory(ApplicationContext.Environment.ProjectFolder, i);
                    ShiftControlUnitDirectory(ApplicationContext.Environment.TmpProjectFolder, i);
                }
            }
        }

        /// <summary>
        /// Move the control unit folder of the next position down to the given position.
        /// </summary>
        /// <param name="root">Folder holding the control unit folders.</param>
        /// <param name="index">Target position.</param>
        void ShiftControlUnitDirectory(string root, int index)
        {
            var source = Path.Combine(root, CONTROL_UNIT_DIRECTORY_PREFIX + (index + 1));
            var target = Path.Combine(root, CONTROL_UNIT_DIRECTORY_PREFIX + index);
            if (Directory.Exists(source) && !Directory.Exists(target))
                Directory.Move(source, target);
        }

        /// <summary>
        /// Computes module counts.
        /// </summary>
        /// <param name="statistics">Configuration statistics.</param>
        /// <param name="productCount">Count of product.</param>
        /// <param name="areaTypeName">Name of area</param>
        void ComputeProductCountStatistics(IConfigurationStatistics statistics, IProductCount productCount, string areaTypeName)
        {

            // Only modules are tallied; other products leave the statistics unchanged.
            if (productCount.Product is IModule == false)
                return;

            if (productCount.Product is IMXXModule)
            {
                var module = (IMXXModule)productCount.Product;

                // Mixed modules are counted only as inputs. A type other than digital or analog is
                // ignored.
                if (module.IOType == "INPUT_MODULE" || module.IOType == "MIXT_MODULE")
                {
                    if (module.Type == "DIGITAL_MODULE")
                        statistics.ConfiguredDigitalInputCounts[areaTypeName] += productCount.Count;
                    else if (module.Type == "ANALOGIC_MODULE")
                        statistics.ConfiguredAnalogInputCounts[areaTypeName] += productCount.Count;
                }
                else if (module.IOType == "OUTPUT_MODULE")
                {
                    if (module.Type == "DIGITAL_MODULE")
                        statistics.ConfiguredDigitalOutputCounts[areaTypeName] += productCount.Count;
                    else if (module.Type == "ANALOGIC_MODULE")
                        statistics.ConfiguredAnalogOutputCounts[areaTypeName] += productCount.Count;
                }

            }

            else if (productCount.Product is ISTBModule)
            {
                var module = (ISTBModule)productCount.Product;


                switch (module.Type)
                {
                    case "DIGITAL_INPUT":
                        // These modules are always tallied under the "Distributed" key, whatever
                        // area name is passed in.
                        statistics.ConfiguredDigitalInputCounts["Distributed"] += productCount.Count;
                        break;
                    case "DIGITAL_OUTPUT":
                        statistics.ConfiguredDigitalOutputCounts["Distributed"] += productCount.Count;
                        break;
                    case "ANALOG_INPUT":
                        statistics.ConfiguredAnalogInputCounts["Distributed"] += productCount.Count;
                        break;
                    case "ANALOG_OUTPUT":
                        statistics.ConfiguredAnalogOutputCounts["Distributed"] += productCount.Count;
                        break;
                }
            }
        }
        /// <summary>
        /// Get control units of the plant.
        /// </summary>
        /// <returns>Control units.</returns>
        public IEnumerable<IControlUnit> GetControlUnits()
        {
            Debug.Assert(_plant != null, "Model not created yet");

            return _plant.ControlUnits;
        }

        public int GetControlUnitCount()
        {
            return this._controlUnits.Count;
        }

        /// <summary>
        /// Rename a control unit.
        /// </summary>
        /// <param name="oldName">Old name.</param>
        /// <param name="newName">New name.</param>
        /// <returns>True if rename succeed.</returns>
        public bool RenameControlUnit(string oldName, string newName)
        {
            IControlUnit controlUnit = null;
            if (!_controlUnits.TryGetValue(oldName, out controlUnit))
            {
                // The cached unit's own Name is not changed, only its key in the cache.
                Log.Error("The plant does not contain a control unit named '{0}'.", true, oldName);
                return false;
            }

            if (_controlUnits.ContainsKey(newName))
            {
                Log.Error("The plant contains already a control unit named '{0}'.", true, newName);
                return false;
            }

            _controlUnits.Remove(oldName);
            _controlUnits.Add(newName, controlUnit);

            return true;
        }
        /// <summary>
        /// Get the working directory of a control unit.
        /// </summary>
        /// <param name="controlUnit">Control unit to work with.</param>
        /// <returns>Control unit working directory.</returns>
        public string GetControlUnitWorkingDirectoryPath(IControlUnit controlUnit)
        {
            // The folder number comes from the current list position, not from the name. The
            // folder is created on demand.
            var index = _plant.ControlUnits.IndexOf(controlUnit);
            Debug.Assert(index >= 0, "Specified control unit was not found in the plant.");
            var strControlUnitPath = Path.Combine(ApplicationContext.Environment.ProjectFolder, CONTROL_UNIT_DIRECTORY_PREFIX + index);
            if (!Directory.Exists(strControlUnitPath))
                Directory.CreateDirectory(strControlUnitPath);
            return strControlUnitPath;
        }

        /// <summary>
        /// Let the PlantModel hand back the tmp directory to any caller that wants it.
        /// </summary>
        /// <param name="controlUnit">Identifier of whose tmp directory is wanted.</param>
        /// <returns>The path to the specified control unit's tmp directory.</returns>
        public string GetControlUnitTmpDirectoryPath(IControlUnit controlUnit)
        {
            var index = _plant.ControlUnits.IndexOf(controlUnit);
            Debug.Assert(index >= 0, "Specified control unit was not found in the plant.");
            var strTmpPath = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, CONTROL_UNIT_DIRECTORY_PREFIX + index);
            if (!Directory.Exists(strTmpPath))
                Directory.CreateDirectory(strTmpPath);
            return strTmpPath;
        }

        /// <summary>
        /// Get the file path of the generated configuration.
        /// </summary>
        /// <param name="controlUnit">Control unit to work with.</param>
        /// <returns>Path of the generated configuration.</returns>
        public string GetGeneratedConfigurationFilePath(IControlUnit controlUnit)
        {
            return Path.Combine(GetControlUnitWorkingDirectoryPath(controlUnit), CONTROL_UNIT_XAF_FILE_NAME);
        }

        /// <summary>
        /// Get the file path of the automatic configuration.
        /// </summary>
        /// <param name="controlUnit">Control unit to work with.</param>
        /// <returns>Path of the automatic configuration.</returns>
        public string GetAutomaticConfigurationFilePath(IControlUnit controlUnit)
        {
            return Path.Combine(GetControlUnitWorkingDirectoryPath(controlUnit), CONTROL_UNIT_XAC_FILE_NAME);
        }

        /// <summary>
        /// store the plant count to set it as default plant name
        /// </summary>
        static int _plantCount = 0;
    }
}
