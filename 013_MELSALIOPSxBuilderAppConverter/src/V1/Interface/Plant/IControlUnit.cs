/*
 * Declares a control unit that is at once a scoped object, an item group and a topology, and also
 * keeps a separate last generated topology and an automatic configuration. Its Is... and Check...
 * methods return an IOperationResult, two counters return plain ints per drop, and every Raise
 * method returns void.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Option;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

    /// <summary>
    /// The object associated with a local Drop
    /// </summary>
    public interface IControlUnit : IScopedObject, IControlUnitTopology, IItemGroup
    {
        /// <summary>
        /// A second IControlUnitTopology beside the inherited topology members, so a generated
        /// layout can be held apart from the unit's own lists.
        /// </summary>
        IControlUnitTopology LastGeneratedTopology { get; set; }
        IControlUnitConfiguration AutomaticConfiguration { get; set; }

        IOperationResult IsNumberOfRackTooHigh(IMXXModule cpu, IArea area);

        IOperationResult IsThereAnyModulesOnNonMatchingRacks(IMXXModule cpu, IArea area);

        IOperationResult IsThereAnyEthernetModulesOnNonEthernetRacks(IArea area);

        /// <summary>
        /// Unlike the other checks, the count to test comes from the caller, together with
        /// maxPropertyName and issue strings; cpu defaults to null when omitted.
        /// </summary>
        IOperationResult CheckCountExpertModulesByDrop(IDrop drop, int count, string maxPropertyName, string issue, IMXXModule cpu = null);

        int GetNumberOfChannelsForDrop(IDrop drop, string moduleType);

        int GetNumberOfModulesForDrop(IDrop drop, string moduleType);

        IOperationResult IsNumberOfChannelsForDropTooHigh(IMXXModule localTreatmentUnit, IDrop drop, string moduleType);

        /// <summary>
        /// minimumDropNumberRequired defaults to 0 when omitted.
        /// </summary>
        IOperationResult IsNumberOfDropsTooHigh(IMXXModule cpu, int minimumDropNumberRequired = 0);

        IOperationResult IsNumberOfDigitalChannelsTooHigh(IModule localTreatmentUnit, IArea area);

        IOperationResult IsNumberOfAnalogicChannelsTooHigh(IModule localTreatmentUnit, IArea area);

        IOperationResult IsNumberOfExpertModulesTooHigh(IModule localTreatmentUnit, IArea area);

        void RaiseModuleNotGenerated(IArea area, IModulePackage module);

        void RaiseSpareSlotTooHigh(IArea area, int spareSlotCount, int maxSpareSlotCount);
        /// <summary>
        /// replacingModule and replaced default to null and false, so the short call passes only
        /// area and module.
        /// </summary>
        void RaisePowerSupplyTooWeak(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false);
        /// <summary>
        /// Percentages come as ints for the 3.3 V and 24 V rails, matching the current pairs on
        /// IRack and IMXXModule.
        /// </summary>
        void RaiseNoPowerSupplyIsPowerfullEnough(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V);
        void RaisePowerSupplyMayBeTooWeak(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V);

        void RaisePerformanceCraUpgrade(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false);

        void RaiseEthernetRackUpgrade(IArea area, IRack rack, IRack replacingRack = null, bool replaced = false);
    }
}
