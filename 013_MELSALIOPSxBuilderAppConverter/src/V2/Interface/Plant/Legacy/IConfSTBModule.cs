/*
 * A legacy entry for one ISTBModule, with the position, reference and accessory fields inherited
 * from IItemWithConfAccessory.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfSTBModule : IItemWithConfAccessory
  {
    ISTBModule Module { get; set; }
  }
}
