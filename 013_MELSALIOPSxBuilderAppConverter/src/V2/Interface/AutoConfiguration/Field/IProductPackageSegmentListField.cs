using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of product packages.
    /// </summary>
    public interface IProductPackageSegmentListField : ISegmentListField<ISegmentField<IProductPackage>>, IAvailableProductList
    {
    }
}
