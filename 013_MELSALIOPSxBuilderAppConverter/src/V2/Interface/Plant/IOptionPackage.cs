/*
 * Wraps an option as a package with a read-only Option, a settable list of accessory packages and
 * the product-count dictionary.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Option;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IOptionPackage : IPackage<IOption>, IFullProductList
  {
    IOption Option { get; }
    List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
  }
}
