using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;

    /// <summary>
    /// Legacy object used by the ATVBuilder
    /// </summary>
    public interface IConfIsland : ILocalizedItem
    {
        List<IConfSegment> Segment { get; set; }

        /// <summary>
        /// length in meter
        /// </summary>
        float Length { get; set; }

        int NbModulesConfigured { get; set; }

        /// <summary>
        /// Key identifying the island; each island needs a distinct key in its sub network.
        /// </summary>
        int IslandKey { get; set; }
    }
}
