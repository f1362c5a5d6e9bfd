using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Segment list whose value is the sequence of its segment fields.
    /// </summary>
    /// <typeparam name="TSegmentField">Type of the segment fields</typeparam>
    public interface ISegmentListField<TSegmentField> : IFieldValue<IEnumerable<TSegmentField>>, ISegmentListField
    {
    }
}
