/*
 * Declares the control unit model, which is itself a topology: it inherits the area list, bus list
 * and legacy configuration, and adds a name, a comment, the last generated topology, an automatic
 * configuration and statistics. Its validation members take a CPU or treatment-unit module with an
 * area or drop. Checks return an IOperationResult, counters return integers, and Raise methods
 * return nothing.
 */
using System;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// The control unit that represent a single xaf file.
    /// </summary>
    public interface IControlUnit : IDynamicPropertyList, IControlUnitTopology, IItem, ITrackable<IItem>, ICloneable, IDataModel
    {

        #region constraint validation
        IOperationResult IsNumberOfRackTooHigh(IMXXModule cpu, IArea area);
        IOperationResult IsThereAnyModulesOnNonMatchingRacks(IMXXModule cpu, IArea area);
        IOperationResult IsThereAnyEthernetModulesOnNonEthernetRacks(IArea area);
        /// <summary>
        /// The limit is named by maxPropertyName rather than passed as a number, and cpu defaults
        /// to null so callers may leave it out.
        /// </summary>
        IOperationResult CheckPropertyMaxCountByDrop(IDrop drop, int count, string maxPropertyName, string issue, IMXXModule cpu = null);
        int GetCountExpertChannelsByDrop(IDrop drop);
        int GetCountExpertChannelsByArea(IMXXModule cpu, IDropArea area);
        int GetNumberOfChannelsForDrop(IDrop drop, string moduleType);
        int GetNumberOfModulesForDrop(IDrop drop, string moduleType);
        /// <summary>
        /// includeModulePool defaults to false, as on the digital and analog checks below, so
        /// callers opt in by passing true.
        /// </summary>
        IOperationResult IsNumberOfChannelsForDropTooHigh(IMXXModule localTreatmentUnit, IDrop drop, string moduleType, bool includeModulePool = false);
        /// <summary>
        /// minimumDropNumberRequired is 0 when omitted.
        /// </summary>
        IOperationResult IsNumberOfDropsTooHigh(IMXXModule cpu, int minimumDropNumberRequired = 0);
        IOperationResult IsNumberOfDigitalChannelsTooHigh(IModule localTreatmentUnit, IArea area, bool includeModulePool = false);
        IOperationResult IsNumberOfAnalogicChannelsTooHigh(IModule localTreatmentUnit, IArea area, bool includeModulePool = false);
        IOperationResult IsNumberOfExpertModulesTooHigh(IModule localTreatmentUnit, IArea area);
        IOperationResult IsNumberOfExpertChannelsTooHigh(IModule localTreatmentUnit, IArea area);
        IOperationResult IsGlobalNumberOfExpertChannelsTooHigh(IModule localTreatmentUnit);
        IOperationResult IsGlobalNumberOfIoChannelsTooHigh(IModule localTreatmentUnit);
        void RaiseModuleNotGenerated(IArea area, IModulePackage module);
        void RaiseSpareSlotTooHigh(IArea area, int spareSlotCount, int maxSpareSlotCount);
        /// <summary>
        /// replacingModule and replaced default to null and false, as on the CRA and rack upgrade
        /// methods below.
        /// </summary>
        void RaisePowerSupplyTooWeak(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false);
        void RaiseNoPowerSupplyIsPowerfullEnough(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V);
        void RaisePowerSupplyMayBeTooWeak(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V);
        void RaisePerformanceCraUpgrade(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false);
        void RaiseEthernetRackUpgrade(IArea area, IRack rack, IRack replacingRack = null, bool replaced = false);

        #endregion

        /// <summary>
        /// The name of the control unit.
        /// </summary>
        string Name
        {
            get; set;
        }

        /// <summary>
        /// The comment of the control unit.
        /// </summary>
        string Comment
        {
            // This Comment hides the one inherited from IControlUnitTopology, so code holding an
            // IControlUnitTopology reference reaches the other member.
            get; set;
        }

        /// <summary>
        /// The last topology generation result.
        /// </summary>
        IControlUnitTopology LastGeneratedTopology
        {
            // Typed as IControlUnitTopology, so a generation result can be stored without being a
            // full control unit.
            get; set;
        }

        /// <summary>
        /// The automatic configuration of the control unit.
        /// </summary>
        IControlUnitConfiguration AutomaticConfiguration
        {
            get; set;
        }

        /// <summary>
        /// The statistics of the control unit
        /// </summary>
        IConfigurationStatistics Statistics { get; set; }
    }
}
