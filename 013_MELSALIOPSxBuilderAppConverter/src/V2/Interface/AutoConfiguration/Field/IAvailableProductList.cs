/*
 * Provides one settable sequence of products, which ICableSegmentListField inherits.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface IAvailableProductList
{
    IEnumerable<IProduct> AvailableProducts { get; set; }
}
}
