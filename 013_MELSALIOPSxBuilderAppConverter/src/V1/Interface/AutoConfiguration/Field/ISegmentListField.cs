/*
 * A collection field limited to segment configurations, which exposes them again as Segments. The
 * non-generic ISegmentListField lets callers read SegmentCount without knowing the segment type.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
  public interface ISegmentListField<GenericType> : ICollectionField<GenericType>,IAbstractField, ISegmentListField
    where GenericType : ISegmentConfiguration
  {
    IEnumerable<GenericType> Segments { get; set; }
  }

  public interface ISegmentListField
  {
    int SegmentCount { get; }
  }
}
