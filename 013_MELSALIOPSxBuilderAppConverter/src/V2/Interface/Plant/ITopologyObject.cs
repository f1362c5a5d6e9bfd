/*
 * Gives a topology element a settable position, option and accessory package lists, dynamic
 * properties and a product-count dictionary.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface ITopologyObject : IDynamicPropertyList, IFullProductList
  {
    int Position { get; set; }

    List<IOptionPackage> AssociatedOptionList { get; set; }
    List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
  }
}
