using MELSALIO.Common.Interface.Project;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Plant.Event;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Plant.script;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// This interface builds a IPlant from the controlunit model.
    /// Similarly, it can convert IPlant to controlunit.
    /// It is also referencing the manager for profile selection.
    /// </summary>
    public interface IConfigurationBuilder
    {
        /// <summary>
        /// Error manager that keeps list of active errors
        /// </summary>
        IErrorManager ErrorManager { get; }

        /// <summary>
        /// Last updated control unit, output of the last generated script
        /// </summary>
        IControlUnit CurrentControlUnit { get; }

        /// <summary>
        /// Directory where the current control unit is located
        /// </summary>
        IControlUnitFileInfo CurrentControlUnitFileInfo { get; }

        /// <summary>
        /// Control unit mapping for current selected control unit
        /// </summary>
        ILegacyConfiguration ControlUnitDataModel { get; }

        /// <summary>
        /// Auto configuration profile if one plant was build ( may be null
        /// </summary>
        IControlUnitConfiguration CurrentAutomaticConfiguration { get; }

        /// <summary>
        /// last updated IPlant after rebuild, output of xaf parser
        /// </summary>
        IPlant CurrentPlant { get; }

        /// <summary>
        /// Name of the configuration output file
        /// </summary>
        string UnityOutputFilePath { get; }

        /// <summary>
        /// Tells if Unity is installed
        /// </summary>
        bool IsUnityInstalled { get; }

        /// <summary>
        /// Tells if the version of Unity installed is supported
        /// </summary>
        bool IsUnityVersionSupported { get; }

        /// <summary>
        /// All CPU (m580 cpu). They are installed in the DTM link
        /// </summary>
        IEnumerable<IMXXModule> GetCpuFullList { get; }

        /// <summary>
        /// All CPU compatible with current control unit
        /// </summary>
        IEnumerable<IMXXModule> GetCompatibleCPUList { get; }

        /// <summary>
        /// Tells to the UI that the plant configurationBuilder raised an event on one of the plant impact which is suceptible to modify the UI.
        /// </summary>
        event EventHandler<IConfigurationImpactEventArgs> ConfigurationChanged;

        /// <summary>
        /// Tells to the UI it must update project saving settings.
        /// </summary>
        event EventHandler<IOptions> OptionsChanged;

        /// <summary>
        /// Raised with the network bus whose properties changed.
        /// </summary>
        event EventHandler<IConfNetworkBus> BusPropertyChanged;

        /// <summary>
        /// Tells to the UI that generation is required. Used to synchronize the IPlant with the ControlUnit.
        /// </summary>
        event EventHandler GenerationRequired;

        /// <summary>
        /// Get the current options. If no options could be found, return an empty Option object.
        /// </summary>
        /// <returns>The current options</returns>
        IOptions GetOptions();

        /// <summary>
        /// Save the options.
        /// </summary>
        /// <param name="options">The options to save</param>
        void SetOptions(IOptions options);

        #region Configuration Builder specific

        /// <summary>
        /// Create a new project.
        /// </summary>
        bool Create();

        /// <summary>
        /// Load an existing project.
        /// </summary>
        /// <param name="fileName">The project path.</param>
        bool Load(string fileName);

        /// <summary>
        /// Save the current project.
        /// </summary>
        /// <param name="fileName">The file path.</param>
        bool Save(string fileName);

        /// <summary>
        /// Create a new control unit.
        /// </summary>
        IControlUnit CreateControlUnit();

        /// <summary>
        /// Reset the model.
        /// </summary>
        /// <param name="keepDistributedAreasIntact">Don't clear projected and constant distributed areas</param>
        void ResetControlUnit(bool keepDistributedAreasIntact = false);

        /// <summary>
        /// Add a new control unit.
        /// </summary>
        /// <param name="controlUnit">Control Unit</param>
        void AddControlUnit(IControlUnit controlUnit);

        /// <summary>
        /// Remove one control unit.
        /// </summary>
        /// <param name="controlUnit">Control unit</param>
        void RemoveControlUnit(IControlUnit controlUnit);

        /// <summary>
        /// Confirm a generation.
        /// </summary>
        /// <param name="generatedXaf">The path of the file.</param>
        void CopyGeneratedXaf(string generatedXaf);
        #endregion

        #region control unit services

        /// <summary>
        /// Get all control unit of this project.
        /// </summary>
        IEnumerable<IControlUnit> GetControlUnits();

        /// <summary>
        /// Load the control unit from a file.
        /// </summary>
        bool LoadControlUnit();

        /// <summary>
        /// Save the current control unit to a file.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <param name="configuration">The configuration to save, this set will override the actual configuration in the model.</param>
        bool SaveControlUnit(string path, ILegacyConfiguration configuration = null);

        /// <summary>
        /// Generate the plant configuration from the active control unit.
        /// If a generation result control unit path exists, the generation result will be refresh.
        /// </summary>
        void TriggerGeneration();

        /// <summary>
        /// Generate the xaf file of the control unit.
        /// </summary>
        /// <param name="path">The path to save the generation file in.</param>
        bool GenerateControlUnit(string path);

        /// <summary>
        /// Select the current control unit.
        /// </summary>
        /// <param name="controlUnit">The control unit to select</param>
        /// <param name="eventArgs">The event which triggers the selection</param>
        /// <returns> True if the control unit selection succeed</returns>
        bool SelectControlUnit(IControlUnit controlUnit, IConfigurationImpactEventArgs eventArgs = null);

        /// <summary>
        /// Save the current control unit in the model.
        /// </summary>
        void ApplyModifications(bool deselectControlUnit = true);

        /// <summary>
        /// Cancel the modification of the control unit .
        /// </summary>
        void CancelModifications();

        /// <summary>
        /// Rename a control unit.
        /// </summary>
        /// <param name="controlUnit">The control unit to rename.</param>
        /// <param name="newName">The new name for this control unit.</param>
        bool RenameControlUnit(IControlUnit controlUnit, string newName);

        /// <summary>
        /// Make a deep copy of the control unit.
        /// </summary>
        /// <returns>return the copy of the control unit.</returns>
        IControlUnit CopyControlUnit(IControlUnit controlUnit);

        /// <summary>
        /// Recalculate the statistics of a control unit model
        /// </summary>
        /// <param name="model">the model</param>
        /// <returns>the filled statistic model</returns>
        IConfigurationStatistics GetControlUnitStatistics(IControlUnit model);
        #endregion

        #region Network bus editor

        /// <summary>
        /// Rename a network, using it's bus master names.
        /// </summary>
        /// <param name="busMaster">The modified associated bus master.</param>
        /// <param name="newBusMasterName">The new name of the modified associated bus master.</param>
        IBusValidationError UpdateAssociatedBusMasterToGateway(IConfNetworkBus bus, string newBusMasterName);

        /// <summary>
        /// Rename a network, using it's bus master names.
        /// </summary>
        /// <param name="bus">The modified bus master/bus.</param>
        /// <param name="newName">The new name of the modified bus master/bus.</param>
        bool RenameBus(IConfListNetworkBus busList, IConfNetworkBus bus, string newName);

        /// <summary>
        /// Add a new network. Only 1 per bus master.
        /// </summary>
        /// <param name="bus">The new network and bus master.</param>
        IBusValidationError AddNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus);

        /// <summary>
        /// Delete a network.
        /// </summary>
        /// <param name="bus">The network and bus master to delete.</param>
        IBusValidationError DeleteNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus);

        /// <summary>
        /// Add the device to the network, and check for potential addressing duplicates.
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="package">The target device.</param>
        IBusValidationError AddDeviceToBus(IConfNetworkBus bus, IConfPackage package);

        /// <summary>
        /// Remove a device from its network.
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="package">The target device.</param>
        IBusValidationError RemoveDeviceFromBus(IConfNetworkBus bus, IConfPackage package);

        /// <summary>
        /// Update the device list of a network (Update a network from an other network by example).
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="packageList">The list of device that will replace the old one.</param>
        IBusValidationError UpdateDeviceList(IConfNetworkBus bus, List<IConfPackage> packageList);

        /// <summary>
        /// Update the device list of a network (Update a network from an other network by example).
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="deviceList">The list of device that will replace the old one.</param>
        IBusValidationError UpdateDeviceList(IConfNetworkBus bus, IConfPackageList deviceList);

        /// <summary>
        /// Update the bus master of a network (Update a network from an other network by example).
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="busMaster">The new bus master.</param>
        IBusValidationError UpdateBusMaster(IConfNetworkBus bus, IConfNetworkBusMaster busMaster);

        /// <summary>
        /// Update the infra profile of a network (Update a network from an other network by example).
        /// </summary>
        /// <param name="bus">The target bus.</param>
        /// <param name="infra">The new infra.</param>
        IBusValidationError UpdateInfraProfile(IConfNetworkBus bus, IConfPackage infra);

        /// <summary>
        /// The network of each bus master.
        /// </summary>
        Dictionary<IConfNetworkBusMaster, IConfNetworkBus> DictionnaryBusMasterBus { get; }

        /// <summary>
        /// The network list of the control unit.
        /// </summary>
        List<IConfNetworkBus> NetworkBusList { get; }
        #endregion

        #region project info
        /// <summary>
        /// Metadata for the project
        /// </summary>
        IProjectInformation ProjectInformation { get; }

        #endregion

        #region event management

        /// <summary>
        /// Subscribe an external event.
        /// </summary>
        /// <param name="handler"></param>
        void Subscribe(EventHandler<IConfigurationImpactEventArgs> handler);
        /// <summary>
        /// remove an external event from the publisher.
        /// </summary>
        /// <param name="handler"></param>
        void UnSubscribe(EventHandler<IConfigurationImpactEventArgs> handler);
        #endregion

        #region script_builder setter/emitter
        /// <summary>
        /// Convert a control Unit object to an syntax indicating the flat generation.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        IQueryBuilder ConvertModelToFlatGenerationScript(IControlUnit controlUnit);

        /// <summary>
        /// Convert a control Unit object to an syntax indicating the topology generation.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        IQueryBuilder ConvertModelToTopologyGenerationScript(IControlUnit controlUnit);
        #endregion
    }
}
