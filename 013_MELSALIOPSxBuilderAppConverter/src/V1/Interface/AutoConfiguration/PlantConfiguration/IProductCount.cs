/*
 * Describes one counted product entry: the product object and its reference string, how many of
 * it, and its accessories. IProductCountListPerSegment keeps a read-only list of these for each
 * segment.
 */
using System.Collections.Generic;

using ProductAccessory = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    public interface IProductCount
        : ProductModel.IScopedObject
    {
        #region Properties

        ProductModel.IProduct Product { get; set; }

        int Count { get; set; }

        string ProductReference { get; set; }

        List<ProductAccessory.IAccessory> Accessories { get; set; }

        #endregion
    }
}
