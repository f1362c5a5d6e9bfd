using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field
{
    /// <summary>
    /// A field offering a list of products to choose from.
    /// </summary>
    public interface IAvailableProductList
    {
        IEnumerable<IProduct> AvailableProducts { get; set; }
    }
}
