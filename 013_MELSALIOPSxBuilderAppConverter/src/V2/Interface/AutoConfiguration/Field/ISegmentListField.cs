/*
 * Declares segment lists that change size only through adding a new segment or removing the last
 * one, with a non-generic root so lists of any segment type can be handled alike.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /*************************************************/

    /// <summary>
    /// This interface is the root interface for all Segment List
    /// </summary>
    public interface ISegmentListField
    {
        /// <summary>
        /// Getter only, so the count moves only through the two methods below.
        /// </summary>
        int SegmentCount { get; }

        void AddNewSegment();

        void RemoveLastSegment();
    }

    /*************************************************/

    public interface ISegmentListField<TSegmentField> : IFieldValue<IEnumerable<TSegmentField>>, ISegmentListField
    {
    }

    /*************************************************/
}
