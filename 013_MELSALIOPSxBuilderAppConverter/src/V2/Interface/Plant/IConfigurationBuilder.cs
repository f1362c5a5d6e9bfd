/*
 * Declares the central contract for building a plant's control units and network buses. Control
 * units can be created, loaded, saved, selected, renamed, copied and removed, and pending edits
 * are either applied or cancelled. Generation goes through TriggerGeneration or
 * GenerateControlUnit, alongside the GenerationRequired event. Bus edits return an
 * IBusValidationError, while most other edits return bool. Listeners follow changes through four
 * events and the Subscribe pair.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.script;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
    public interface IConfigurationBuilder
    {
        #region Event
        /// <summary>
        /// Raised with the affected IConfNetworkBus as its argument.
        /// </summary>
        event EventHandler<IConfNetworkBus> BusPropertyChanged;
        event EventHandler<IConfigurationImpactEventArgs> ConfigurationChanged;
        event EventHandler<IOptions> OptionsChanged;
        /// <summary>
        /// A plain EventHandler, so listeners receive no generation details.
        /// </summary>
        event System.EventHandler GenerationRequired;
        #endregion

        #region Properties
        IErrorManager ErrorManager { get; }
        IControlUnit CurrentControlUnit { get; }
        IControlUnitFileInfo CurrentControlUnitFileInfo { get; }
        ILegacyConfiguration ControlUnitDataModel { get; }
        IControlUnitConfiguration CurrentAutomaticConfiguration { get; }
        IPlant CurrentPlant { get; }
        string UnityOutputFilePath { get; }
        bool IsUnityInstalled { get; }
        bool IsUnityVersionSupported { get; }
        /// <summary>
        /// Exposed as a property rather than a method, so it is read without parentheses.
        /// </summary>
        IEnumerable<IMXXModule> GetCompatibleCPUList { get; }
        #endregion

        #region Methods
        IOptions GetOptions();
        void SetOptions(IOptions options);
        bool Create();
        bool Load(String fileName);
        bool Save(String fileName);
        IControlUnit CreateControlUnit();
        /// <summary>
        /// keepDistributedAreasIntact defaults to false when omitted.
        /// </summary>
        void ResetControlUnit(Boolean keepDistributedAreasIntact = false);
        void AddControlUnit(IControlUnit controlUnit);
        void RemoveControlUnit(IControlUnit controlUnit);
        void CopyGeneratedXaf(String generatedXaf);
        IEnumerable<IControlUnit> GetControlUnits();
        Boolean LoadControlUnit();
        /// <summary>
        /// configuration is optional and defaults to null.
        /// </summary>
        Boolean SaveControlUnit(String path, ILegacyConfiguration configuration = null);
        void TriggerGeneration();
        Boolean GenerateControlUnit(String path);
        /// <summary>
        /// eventArgs is optional and defaults to null.
        /// </summary>
        Boolean SelectControlUnit(IControlUnit controlUnit, IConfigurationImpactEventArgs eventArgs = null);
        /// <summary>
        /// deselectControlUnit defaults to true when omitted.
        /// </summary>
        void ApplyModifications(Boolean deselectControlUnit = true);
        void CancelModifications();
        Boolean RenameControlUnit(IControlUnit controlUnit, String newName);
        IControlUnit CopyControlUnit(IControlUnit controlUnit);
        IConfigurationStatistics GetControlUnitStatistics(IControlUnit model);
        /// <summary>
        /// Bus editing calls return an IBusValidationError object; RenameBus is the one bus call
        /// that returns bool instead.
        /// </summary>
        IBusValidationError UpdateAssociatedBusMasterToGateway(IConfNetworkBus bus, String newBusMasterName);
        bool RenameBus(IConfListNetworkBus busList, IConfNetworkBus bus, String newName);
        IBusValidationError AddNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus);
        IBusValidationError DeleteNetworkBus(IConfListNetworkBus busList, IConfNetworkBus bus);
        IBusValidationError AddDeviceToBus(IConfNetworkBus bus, IConfPackage package);
        IBusValidationError RemoveDeviceFromBus(IConfNetworkBus bus, IConfPackage package);
        /// <summary>
        /// Two overloads accept the device list either as a List of IConfPackage or as an
        /// IConfPackageList.
        /// </summary>
        IBusValidationError UpdateDeviceList(IConfNetworkBus bus, List<IConfPackage> packageList);
        IBusValidationError UpdateDeviceList(IConfNetworkBus bus, IConfPackageList deviceList);
        IBusValidationError UpdateBusMaster(IConfNetworkBus bus, IConfNetworkBusMaster busMaster);
        IBusValidationError UpdateInfraProfile(IConfNetworkBus bus, IConfPackage infra);
        /// <summary>
        /// A Dictionary holds one entry per key, so each bus master maps to a single bus.
        /// </summary>
        Dictionary<IConfNetworkBusMaster, IConfNetworkBus> DictionnaryBusMasterBus { get; }
        List<IConfNetworkBus> NetworkBusList { get; }
        IProjectInformation ProjectInformation { get; }
        /// <summary>
        /// Subscribe and UnSubscribe take the same handler type as ConfigurationChanged.
        /// </summary>
        void Subscribe(EventHandler<IConfigurationImpactEventArgs> handler);
        void UnSubscribe(EventHandler<IConfigurationImpactEventArgs> handler);
        /// <summary>
        /// Both converters take a control unit and return an IQueryBuilder, one flat and one built
        /// from topology.
        /// </summary>
        IQueryBuilder ConvertModelToFlatGenerationScript(IControlUnit controlUnit);
        IQueryBuilder ConvertModelToTopologyGenerationScript(IControlUnit controlUnit);
        #endregion
    }
}
