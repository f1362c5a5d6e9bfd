using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Maps each product to the quantity it needs. A product appears once with a summed count, so 2
    /// of one product is one entry with value 2.
    /// </summary>
    public interface IFullProductList
    {
        /// <summary>
        /// Gets the list of all products associated to a module as pairs in a dictionary with the product as key and an integer for the quantity of this product required for this device as the value.
        /// The dictionary provides a way to get all products from a device with the quantity for each.
        /// </summary>
        Dictionary<IProduct, int> FullProductList { get; }
    }
}
