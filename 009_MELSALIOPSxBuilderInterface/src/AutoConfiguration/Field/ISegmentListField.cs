/*
 * Grows or shrinks a segment list at its end and reports its segment count.
 */
namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    public interface ISegmentListField
    {
        int SegmentCount { get; }

        void AddNewSegment();

        void RemoveLastSegment();
    }
}
