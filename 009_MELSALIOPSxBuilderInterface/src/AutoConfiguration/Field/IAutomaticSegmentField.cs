/*
 * A segment field over channel packages that also lists available products and can be compared for
 * equality with other fields of its kind.
 */
using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment field interface
    /// </summary>
    public interface IAutomaticSegmentField : ISegmentField<IChannelPackage>, IAvailableProductList, IEquatable<IAutomaticSegmentField>
    {
        int GlobalQuantity { get; set; }
    }
}
