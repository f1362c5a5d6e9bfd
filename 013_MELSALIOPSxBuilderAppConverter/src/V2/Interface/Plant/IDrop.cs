/*
 * A uniquely identified drop that holds racks and miscellaneous products, names its area and can
 * point to a module pool.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IDrop : IModulePoolContainer, IUniqueElement, IDynamicPropertyList
  {
    string AreaName { get; set; }

    /// <summary>
    /// RackList and MiscProductList are separate, settable lists.
    /// </summary>
    List<IRackPackage> RackList { get; set; }
    List<IProductPackage> MiscProductList { get; set; }
  }
}
