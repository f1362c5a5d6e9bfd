/*
 * Holds a settable ListAvailableQuery string and a get-only sequence of available products.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductList
  {
    string ListAvailableQuery { get; set; }
    IEnumerable<IProduct> AvailableList { get; }
  }
}
