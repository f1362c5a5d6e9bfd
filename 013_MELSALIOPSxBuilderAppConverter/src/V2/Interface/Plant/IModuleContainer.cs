/*
 * Describes anything that holds module packages and accessory packages in settable lists, carries
 * dynamic properties and can point to a module pool.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IModuleContainer : IModulePoolContainer, IDynamicPropertyList
  {
    List<IModulePackage> ModulePackageList { get; set; }

    List<IAccessoryPackage> AccessoryPackageListDataModel { get; set; }
  }
}
