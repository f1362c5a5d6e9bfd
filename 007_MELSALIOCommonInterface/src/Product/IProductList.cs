/*
 * A product list given by a query string and the products it makes available.
 */
using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Product
{
    public interface IProductList
    {
        string ListAvailableQuery { get; set; }
        IEnumerable<IProduct> AvailableList { get; }
    }
}
