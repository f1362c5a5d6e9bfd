/*
 * A drop area that also names its CPU module; it lists IUniqueElement again, although IDropArea
 * already brings it in.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface ILocalArea : IDropArea, IUniqueElement
  {
    IMXXModule Cpu { get; set; }
  }
}
