using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list of channel packages on a CANopen bus.
    /// </summary>
    public interface ICanOpenChannelPackageSegmentListField : ISegmentListField<ISegmentField<IChannelPackage>>, IAvailableProductList
    {
    }
}
