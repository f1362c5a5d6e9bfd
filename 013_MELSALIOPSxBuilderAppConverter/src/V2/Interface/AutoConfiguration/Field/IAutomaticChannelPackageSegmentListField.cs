using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of automatic channel package segments.
    /// </summary>
    public interface IAutomaticChannelPackageSegmentListField : ISegmentListField<IAutomaticSegmentField>, IAvailableProductList
    {
    }
}
