/*
 * Wraps a module as a package with a reference and with lists of attached options, accessories and
 * devices. It also exposes the product-count dictionary and a read-only power consumption.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IModulePackage : IPackage<IModule>, IFullProductList
  {
    /// <summary>
    /// Module is read-only here, alongside the settable Object inherited from
    /// IPackage&lt;IModule&gt;.
    /// </summary>
    IModule Module { get; }
    string Reference { get; set; }
    List<IOptionPackage> AssociatedOptionList { get; set; }
    List<IAccessoryPackage> AssociatedAccessoryList { get; set; }
    List<IProductPackage> AssociatedDeviceList { get; set; }

    /// <summary>
    /// PowerConsumption is an int with no setter.
    /// </summary>
    int PowerConsumption { get; }
  }
}
