using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    /// <summary>
    /// Fill state of a rack compared with its slot count.
    /// </summary>
    public enum RackStatus
    {
        Empty, Filled, TooManyModules, NotCompletelyFilled
    }

    /// <summary>
    /// A RackPackage is an object referencing both a rack and a list of slots
    /// It is used by the PlantModel to create an organized representation of each area's content
    /// </summary>
    public interface IRackPackage : IModuleContainer, IModulePoolContainer, IUniqueElement, IProduct
    {
        IRack Rack { get; }
        List<ISlot> SlotList { get; set; }
        RackStatus FillStatus { get; }
        int Size { get; }
        int FreeSlots { get; }
        /// <summary>
        /// Slots held back from use; settable, unlike the other counters.
        /// </summary>
        int ReservedSlots { get; set; }
        /// <summary>
        /// Consumption per rail, in the same units as the rack and module current limits it is
        /// checked against.
        /// </summary>
        int PowerConsumption3V3 { get; }
        int PowerConsumption24V { get; }
        int PowerConsumption24VExternal { get; }
        /// <summary>
        /// Tells whether the given power supply module can cover this rack.
        /// </summary>
        bool CheckPowerSupply(IModule powersupply);
    }
}
