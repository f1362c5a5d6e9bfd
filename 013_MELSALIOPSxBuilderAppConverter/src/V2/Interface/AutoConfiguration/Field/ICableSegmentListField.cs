namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

/// <summary>
/// The interface for the cable list field view model.
/// </summary>
public interface ICableSegmentListField : ISegmentListField<IProductSelectionSegmentField>, IAvailableProductList
{

    /// <summary>
    /// Holds the product chosen for each segment.
    /// </summary>
    IDictionary<IProductSelectionSegmentField, IProduct> SelectedProducts { get; }

    /// <summary>
    /// Sum of the segment lengths as a float.
    /// </summary>
    float TotalLength { get; }
}
}
