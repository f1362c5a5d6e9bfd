/*
 * A module-holding segment with a length and an AuxPowerSupplyNumber. It lists
 * IModulePoolContainer and IDynamicPropertyList again, although IModuleContainer already brings
 * them in.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface ISegment : IModuleContainer, IModulePoolContainer, IDynamicPropertyList, IUniqueElement
  {
    float Length { get; set; }
    int AuxPowerSupplyNumber { get; set; }
  }
}
