using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// An area made of indexed segments, limited by MaximumSegmentCount.
    /// </summary>
    public interface IDistributedAreaConfiguration : IAreaConfiguration
    {
        int SegmentCount { get; }

        /// <summary>
        /// Gets whether a new segement can be added or not
        /// </summary>
        bool CanAddSegment { get; }

        /// <summary>
        /// Gets whether a segement can be removed or not
        /// </summary>
        bool CanRemoveSegment { get; }

        void AddSegment();

        /// <summary>
        /// Removes the segment at the given position; later segments may be renumbered.
        /// </summary>
        void RemoveSegment(int index);

        void RemoveLastSegment();
    }
}
