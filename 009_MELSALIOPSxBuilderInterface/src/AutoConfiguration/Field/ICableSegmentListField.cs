/*
 * Segment list of product-selection segments that maps each segment field to its selected product
 * and reports one total length as a float.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    public interface ICableSegmentListField : ISegmentListField<IProductSelectionSegmentField>, IAvailableProductList
    {
        IDictionary<IProductSelectionSegmentField, IProduct> SelectedProducts { get; }

        float TotalLength { get; }
    }
}
