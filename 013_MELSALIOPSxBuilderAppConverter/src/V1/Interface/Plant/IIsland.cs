namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    /// <summary>
    /// An island contains at least one segment of STB modules
    /// Each island must have one different island key and name in its sub network
    /// </summary>
    public interface IIsland : IScopedObject, IUniqueElement
    {
        /// <summary>
        /// Area is referenced by name, as for drops.
        /// </summary>
        string AreaName { get; set; }

        /// <summary>
        /// length in meter
        /// </summary>
        float Length { get; set; }

        /// <summary>
        /// Count of configured modules, kept alongside the segment list rather than computed from
        /// it.
        /// </summary>
        int NbModulesConfigured { get; set; }

        List<ISegment> SegmentList { get; set; }
    }
}
