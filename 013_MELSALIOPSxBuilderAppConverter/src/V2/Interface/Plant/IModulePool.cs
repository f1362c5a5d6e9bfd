/*
 * A named pool of module packages with dynamic properties; containers reach a pool through
 * IModulePoolContainer.AssociatedModulePool.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IModulePool : IDynamicPropertyList
  {
    string Name { get; set; }

    List<IModulePackage> ModulePackageList { get; set; }
  }
}
