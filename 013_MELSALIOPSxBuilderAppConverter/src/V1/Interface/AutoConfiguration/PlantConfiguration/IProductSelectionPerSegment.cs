/*
 * Extends a segment configuration with one selected product, as the counterpart of the per-segment
 * list of product counts.
 */
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    public interface IProductSelectionPerSegment
        : ISegmentConfiguration
        , ProductModel.IScopedObject
    {
        #region Properties

        ProductModel.IProduct Product { get; set; }

        #endregion
    }
}
