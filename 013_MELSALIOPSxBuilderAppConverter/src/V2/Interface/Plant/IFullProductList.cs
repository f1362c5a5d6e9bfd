/*
 * Exposes a dictionary from each product to an integer count; the property has no setter, but the
 * dictionary itself stays mutable.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IFullProductList
  {
    Dictionary<IProduct, int> FullProductList { get; }
  }
}
