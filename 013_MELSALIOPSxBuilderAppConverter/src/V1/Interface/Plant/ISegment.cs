namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    /// <summary>
    /// Represents a full or partial STB distributed rack
    /// </summary>
    public interface ISegment : IModuleContainer, IUniqueElement
    {
        /// <summary>
        /// length in meter
        /// </summary>
        float Length { get; set; }

        /// <summary>
        /// Number of auxiliary power supplies placed in the segment.
        /// </summary>
        int AuxPowerSupplyNumber { get; set; }
    }
}
