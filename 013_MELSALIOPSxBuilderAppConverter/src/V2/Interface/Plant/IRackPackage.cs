/*
 * Combines a product, a module container and a unique id with slot-level data: slots, size, free
 * and reserved slots, fill status and power figures per supply line.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IRackPackage : IModuleContainer, IModulePoolContainer, IUniqueElement, IProduct
  {
    IRack Rack { get; }
    List<ISlot> SlotList { get; set; }

    RackStatus FillStatus { get; }
    int Size { get; }
    int FreeSlots { get; }
    /// <summary>
    /// ReservedSlots is the only settable count; Size, FreeSlots and the power figures are
    /// read-only.
    /// </summary>
    int ReservedSlots { get; set; }
    int PowerConsumption3V3 { get; }
    int PowerConsumption24V { get; }
    int PowerConsumption24VExternal { get; }
    /// <summary>
    /// Takes a candidate power supply module and returns a bool.
    /// </summary>
    bool CheckPowerSupply(IModule powersupply);
  }
}
