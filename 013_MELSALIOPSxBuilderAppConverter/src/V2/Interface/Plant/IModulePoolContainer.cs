/*
 * Gives a container a single settable link to its associated module pool.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IModulePoolContainer
  {
    IModulePool AssociatedModulePool { get; set; }
  }
}
