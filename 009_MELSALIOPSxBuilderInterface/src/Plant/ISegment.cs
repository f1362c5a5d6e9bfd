using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent a segment in an Island in a Plant.
    /// </summary>
    public interface ISegment : IModuleContainer, IModulePoolContainer, IDynamicPropertyList, IUniqueElement
    {
        /// <summary>
        /// Length of the segment.
        /// </summary>
        float Length { get; set; }

        /// <summary>
        /// Number of auxilliary power supplies
        /// </summary>
        int AuxPowerSupplyNumber { get; set; }
    }
}
