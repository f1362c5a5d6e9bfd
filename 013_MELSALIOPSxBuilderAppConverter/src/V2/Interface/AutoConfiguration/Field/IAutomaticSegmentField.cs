/*
 * Describes a channel-package segment field with a settable GlobalQuantity that can be compared
 * for equality with other automatic segment fields.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
using System;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface IAutomaticSegmentField : ISegmentField<IChannelPackage>, IEquatable<IAutomaticSegmentField>
{
    int GlobalQuantity { get; set; }
}
}
