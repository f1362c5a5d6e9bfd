namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

    /// <summary>
    /// The object associated with a local Drop
    /// </summary>
    public interface IControlUnitTopology
    {
        /// <summary>
        /// OldConfiguration holds the legacy file content, while the two lists hold the data model
        /// built from it.
        /// </summary>
        ILegacyConfiguration OldConfiguration { get; set; }
        List<IArea> PartialAreaListDataModel { get; set; }
        List<IBus> BusListDataModel { get; set; }
    }
}
