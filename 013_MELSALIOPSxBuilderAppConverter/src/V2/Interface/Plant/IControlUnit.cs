/*
 * Defines a control unit: a named, commented item that is also its own topology and property list.
 * It keeps its last generated topology, automatic configuration and statistics, and offers checks
 * and warnings about its hardware. The Is and Check methods return an IOperationResult for a given
 * area, drop or CPU module. The Raise methods return nothing and take the area plus the module or
 * rack concerned, so nothing they report comes back to the caller.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IControlUnit : IDynamicPropertyList, IControlUnitTopology, IItem
  {
    string Name { get; set; }
    string Comment { get; set; }

    /// <summary>
    /// Stored apart from the topology this unit inherits through IControlUnitTopology, so the
    /// current layout and the last generated one are held side by side.
    /// </summary>
    IControlUnitTopology LastGeneratedTopology { get; set; }
    IControlUnitConfiguration AutomaticConfiguration { get; set; }
    IConfigurationStatistics Statistics { get; set; }

    IOperationResult IsNumberOfRackTooHigh(IMXXModule cpu, IArea area);
    IOperationResult IsThereAnyModulesOnNonMatchingRacks(IMXXModule cpu, IArea area);

    IOperationResult IsThereAnyEthernetModulesOnNonEthernetRacks(IArea area);
    /// <summary>
    /// Takes the count to test, the name of the property holding the maximum and the issue text;
    /// cpu defaults to null and may be left out.
    /// </summary>
    IOperationResult CheckCountExpertModulesByDrop(IDrop drop,
                                                 int count,
                                                 string maxPropertyName,
                                                 string issue,
                                                 IMXXModule cpu = null);
    /// <summary>
    /// Both counters take a moduleType string that selects which modules of the drop are counted.
    /// </summary>
    int GetNumberOfChannelsForDrop(IDrop drop, string moduleType);
    int GetNumberOfModulesForDrop(IDrop drop, string moduleType);

    IOperationResult IsNumberOfChannelsForDropTooHigh(IMXXModule localTreatmentUnit, IDrop drop, string moduleType);
    IOperationResult IsNumberOfDropsTooHigh(IMXXModule cpu, int minimumDropNumberRequired = 0);
    IOperationResult IsNumberOfDigitalChannelsTooHigh(IModule localTreatmentUnit, IArea area);
    IOperationResult IsNumberOfAnalogicChannelsTooHigh(IModule localTreatmentUnit, IArea area);
    IOperationResult IsNumberOfExpertModulesTooHigh(IModule localTreatmentUnit, IArea area);

    void RaiseModuleNotGenerated(IArea area, IModulePackage module);
    void RaiseSpareSlotTooHigh(IArea area, int spareSlotCount, int maxSpareSlotCount);
    /// <summary>
    /// The optional replacingModule (default null) and replaced flag (default false) let one call
    /// carry a substitute module, or be made without one.
    /// </summary>
    void RaisePowerSupplyTooWeak(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false);
    /// <summary>
    /// The two percentages are plain ints, one per supply rail named in the parameters.
    /// </summary>
    void RaiseNoPowerSupplyIsPowerfullEnough(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V);
    void RaisePowerSupplyMayBeTooWeak(IArea area, IMXXModule module, int percentageOn3_3V, int percentageOn24V);
    void RaisePerformanceCraUpgrade(IArea area, IMXXModule module, IMXXModule replacingModule = null, bool replaced = false);
    /// <summary>
    /// Uses the same optional replacement pattern as RaisePowerSupplyTooWeak, applied to a rack
    /// instead of a module.
    /// </summary>
    void RaiseEthernetRackUpgrade(IArea area, IRack rack, IRack replacingRack = null, bool replaced = false);

  }
}
