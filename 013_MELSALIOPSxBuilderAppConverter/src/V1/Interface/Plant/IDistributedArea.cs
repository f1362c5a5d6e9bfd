namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;

    /// <summary>
    /// A distributed area is an area with at least 2 islands.
    /// The islands communicate between each other, and one of them acts as an Master of the others
    /// </summary>
    public interface IDistributedArea : IArea
    {
        /// <summary>
        /// Holds at least two islands, as stated in the summary.
        /// </summary>
        List<IIsland> IslandList { get; set; }
    }
}
