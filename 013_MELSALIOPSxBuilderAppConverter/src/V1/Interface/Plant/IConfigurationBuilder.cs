using System;
using System.Collections.Generic;
using System.Linq;

using ConfigurationModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration;
using PlantInternalInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;
using ManagerInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager;
using Model = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using LegacyPlantInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using PlantValInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Validation;
using PlantModuleInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using PlantScriptInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.script;
using PlantPropInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation;
using PlantEvent = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Event;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    /// <summary>
    /// Provides the base interface for managing a PSx control unit building process.
    /// </summary>
    public interface IConfigurationBuilder
        : Model.IModel
    {
        #region Events

        /// <summary>
        /// Occurs when project information is modified
        /// </summary>
        event EventHandler<PlantEvent.IProjectInformationChangedEventArgs> ProjectInformationChanged;

        /// <summary>
        /// Occurs when the export settings such as bus information has changed.
        /// </summary>
        event EventHandler<LegacyPlantInterface.IConfNetworkBus> BusPropertyChanged;

        /// <summary>
        /// Occurs when a configuration component is modified, and request a new control unit configuration generation.
        /// </summary>
        event EventHandler<PlantEvent.IConfigurationImpactEventArgs> ConfigurationChanged;

        /// <summary>
        /// Raised with the new options after they change.
        /// </summary>
        event EventHandler<PlantInternalInterface.IOptions> OptionsChanged;

        /// <summary>
        /// Raised when the configuration needs a new generation.
        /// </summary>
        event EventHandler GenerationRequired;

        #endregion

        #region Properties

        ManagerInterface.IErrorManager ErrorManager { get; }

        /// <summary>
        /// Retrieves the current configuration.
        /// </summary>
        IControlUnit CurrentControlUnit { get; }

        /// <summary>
        /// The legacy form of the current control unit's data.
        /// </summary>
        LegacyPlantInterface.ILegacyConfiguration ControlUnitDataModel { get; }
        
        /// <summary>
        /// Retrieves the current automatic configuration.
        /// </summary>
        ConfigurationModel.PlantConfiguration.IControlUnitConfiguration CurrentAutomaticConfiguration { get; }

        /// <summary>
        /// Retrieves the current plant layout design.
        /// </summary>
        IPlant CurrentPlant { get; }

        /// <summary>
        /// Retrieves the model information for the use with the WPF GUI.
        /// </summary>
        IPlantModel PlantModel { get; }

        /// <summary>
        /// This riser always returns the current Unity output file Path.
        /// </summary>
        string UnityOutputFilePath { get; }

        /// <summary>
        /// This riser always returns the selected configuration file Path.
        /// </summary>
        string ConfigurationFilePath { get; }

        /// <summary>
        /// Whether Unity is installed; IsUnityVersionSupported also checks its version.
        /// </summary>
        bool IsUnityInstalled { get; }

        bool IsUnityVersionSupported { get; }
        
        /// <summary>
        /// The CPUs that can be chosen for the current control unit.
        /// </summary>
        IEnumerable<PlantModuleInterface.IMXXModule> GetCompatibleCPUList { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Retrieves the Options object containing all the information configured by the user.
        /// </summary>
        PlantInternalInterface.IOptions GetOptions();

        /// <summary>
        /// Sets the Options properties.
        /// </summary>
        void SetOptions(
          PlantInternalInterface.IOptions options
        );
        

        /// <summary>
        /// Creates a new configuration, and adds it to the ControlUnits collection.
        /// The new configuration becomes the currently selected one.
        /// </summary>
        bool Create();

        /// <summary>
        /// Builds a control unit without adding it; AddControlUnit registers it.
        /// </summary>
        IControlUnit CreateControlUnit();

        /// <summary>
        /// Resets the current control unit; when set, distributed areas are kept as they are.
        /// </summary>
        void ResetControlUnit(
          bool keepDistributedAreasIntact = false
        );

        void AddControlUnit(
          IControlUnit controlUnit
        );

        void RemoveControlUnit(
          IControlUnit controlUnit
        );

        /// <summary>
        /// Copies a generated XAF file into place.
        /// </summary>
        void CopyGeneratedXaf(
          string generatedXAF
        );

        IEnumerable<IControlUnit> GetControlUnits();

        /// <summary>
        /// Loads through the legacy form and returns the loaded configuration; when requested, it
        /// also triggers the configuration load.
        /// </summary>
        bool LoadControlUnit_TO_REMOVE(
          string path,
          out LegacyPlantInterface.ILegacyConfiguration loadedConfiguration,
          bool triggerConfigurationLoad = true
        );

        /// <summary>
        /// Loads the control unit from its saved configuration file.
        /// </summary>
        /// <param name="path">the absolute path of the control unit configuration file (*.xaf, *.xml).</param>
        bool LoadControlUnit(
          string path,
          bool triggerConfigurationLoad = true
        );
        /// <summary>
        /// Saves the control unit configuration.
        /// To be saved, the control unit must already have its product specification, its reference specification, and a name.
        /// </summary>
        bool SaveControlUnit(
          string path,
          LegacyPlantInterface.ILegacyConfiguration configuration = null
        );

        /// <summary>
        /// Raise the generation button to produce XAF file for current configuration
        /// </summary>
        void TriggerGeneration();

        /// <summary>
        /// Builds the control unit from its saved configuration file.
        /// </summary>
        bool GenerateControlUnit(
          string path
        );

        /// <summary>
        /// Selects the control unit configuration to display.
        /// </summary>
        bool SelectControlUnit(
          IControlUnit controlUnit,
          PlantEvent.IConfigurationImpactEventArgs eventArgs = null
        );

        /// <summary>
        /// Commits pending edits; CancelModifications drops them.
        /// </summary>
        void ApplyModifications();

        void CancelModifications();

        /// <summary>
        /// Renames the currently selected control unit with the new provided name.
        /// </summary>
        /// <param name="newName">the new name of the currently selected control unit</param>
        bool RenameControlUnit(
          IControlUnit controlUnit,
          string newName
        );

        /// <summary>
        /// Copy the current plant layout, product and topology configurations.
        /// </summary>
        IControlUnit CopyControlUnit(
          IControlUnit controlUnit
        );

        /// <summary>
        /// Counts for one control unit; UpdateControlUnitStatistics recomputes them and returns
        /// whether this worked.
        /// </summary>
        IConfigurationStatistics GetControlUnitStatistics(
            IControlUnit model
        );

        bool UpdateControlUnitStatistics(
            IControlUnit controlUnit
        );

        /// <summary>
        /// Moves a bus's gateway link to a new bus master, returning any bus validation error.
        /// </summary>
        PlantValInterface.IBusValidationError UpdateAssociatedBusMasterToGateway(
              LegacyPlantInterface.IConfNetworkBus bus
            , string newBusMasterName
        );

        /// <summary>
        /// Renames a bus within its list; returns whether this worked.
        /// </summary>
        bool RenameBus(
              LegacyPlantInterface.IConfListNetworkBus busList
            , LegacyPlantInterface.IConfNetworkBus bus
            , string newName
        );

        /// <summary>
        /// Add a new LegacyPlantInterface.IConfNetworkBus to the control unit
        /// </summary>
        PlantValInterface.IBusValidationError AddNetworkBus(
              LegacyPlantInterface.IConfListNetworkBus busList
            , LegacyPlantInterface.IConfNetworkBus bus
        );

        /// <summary>
        /// Delete a LegacyPlantInterface.IConfNetworkBus from the control unit
        /// </summary>
        PlantValInterface.IBusValidationError DeleteNetworkBus(
              LegacyPlantInterface.IConfListNetworkBus busList
            , LegacyPlantInterface.IConfNetworkBus bus
        );

        /// <summary>
        /// Add a List of LegacyPlantInterface.IConfNetworkPackage to the control unit LegacyPlantInterface.IConfNetworkBus
        /// </summary>
        PlantValInterface.IBusValidationError AddDeviceToBus(
              LegacyPlantInterface.IConfNetworkBus bus
            , LegacyPlantInterface.IConfPackage package
        );

        /// <summary>
        /// The bus operations return a validation error for the bus so that rule breaks reach the
        /// caller.
        /// </summary>
        PlantValInterface.IBusValidationError RemoveDeviceFromBus(
              LegacyPlantInterface.IConfNetworkBus bus
            , LegacyPlantInterface.IConfPackage package
        );

        /// <summary>
        /// Replaces the bus devices with the given list; the overload below takes a package list.
        /// </summary>
        PlantValInterface.IBusValidationError UpdateDeviceList(
              LegacyPlantInterface.IConfNetworkBus bus
            , List<LegacyPlantInterface.IConfPackage> packageList
        );

        PlantValInterface.IBusValidationError UpdateDeviceList(
              LegacyPlantInterface.IConfNetworkBus bus
            , LegacyPlantInterface.IConfPackageList deviceList
        );

        /// <summary>
        /// Assign the BusMaster selected to the current Bus
        /// </summary>
        PlantValInterface.IBusValidationError UpdateBusMaster(
              LegacyPlantInterface.IConfNetworkBus bus
            , LegacyPlantInterface.IConfNetworkBusMaster busMaster
        );

        /// <summary>
        /// Sets the infrastructure package of the bus.
        /// </summary>
        PlantValInterface.IBusValidationError UpdateInfraProfile(
              LegacyPlantInterface.IConfNetworkBus bus
            , LegacyPlantInterface.IConfPackage infra
        );

        //Dictionnary for Busmaster-Bus
        Dictionary<LegacyPlantInterface.IConfNetworkBusMaster, LegacyPlantInterface.IConfNetworkBus> DictionnaryBusMasterBus { get; }
        //list of ControlNetwork
        List<LegacyPlantInterface.IConfNetworkBus> NetworkBusList { get; }

        #region  AutomaticConfiguration

        /// <summary>
        /// Reads an automatic configuration from a file, returning it through the out parameter.
        /// </summary>
        bool LoadAutomaticConfiguration(
          string path,
          out ConfigurationModel.PlantConfiguration.IControlUnitConfiguration loadedConfiguration
        );

        /// <summary>
        /// When no configuration is given, the current automatic one is saved.
        /// </summary>
        bool SaveAutomaticConfiguration(
          string path,
          ConfigurationModel.PlantConfiguration.IControlUnitConfiguration automaticConfiguration = null
        );

        /// <summary>
        /// Raises ConfigurationChanged so that subscribers react.
        /// </summary>
        void RaiseConfigurationChange();

        /// <summary>
        /// Returns a copy of the area, so changes to it leave the original untouched.
        /// </summary>
        ConfigurationModel.PlantConfiguration.IAreaConfiguration CopyConfigurationArea(ConfigurationModel.PlantConfiguration.IAreaConfiguration configurationArea);

        #endregion

        #region project information

        /// <summary>
        /// Applies new project information and returns the result.
        /// </summary>
        PlantPropInterface.IProjectInformation UpdateProjectInformation(
              PlantPropInterface.IProjectInformation projectInformation
        );

        /// <summary>
        /// Rebuilds the bill of materials for the given change.
        /// </summary>
        void UpdateBillOfMaterial(
          PlantEvent.IConfigurationImpactEventArgs eventArgs
        );

        PlantPropInterface.IProjectInformation ProjectInformation { get; }

        #endregion

        #region subscribe

        /// <summary>
        /// Adds a handler for configuration impact events; remove it with UnSubscribe so it is not
        /// left attached.
        /// </summary>
        void Subscribe(
          EventHandler<PlantEvent.IConfigurationImpactEventArgs> handler
        );

        void UnSubscribe(
          EventHandler<PlantEvent.IConfigurationImpactEventArgs> handler
        );

        #endregion
        #region Unity Code generation

        /// <summary>
        /// Generate the script of the project
        /// </summary>
        PlantScriptInterface.IQueryBuilder ConvertModelToFlatGenerationScript(
          IControlUnit controlUnit);

        /// <summary>
        /// Builds the script from the topology, where the method above builds a flat one.
        /// </summary>
        PlantScriptInterface.IQueryBuilder ConvertModelToTopologyGenerationScript(
          IControlUnit controlUnit);

        #endregion

        #endregion
    }
}
