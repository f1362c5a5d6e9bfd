using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Describes a rack slot
    /// </summary>
    public interface ISlot
    {
        /// <summary>
        /// Position of the slot in the rack
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// True if the slot can receive a Bus X module
        /// </summary>
        bool SupportsBusX { get; set; }

        /// <summary>
        /// True if the slot can receive a Ethernet module
        /// </summary>
        bool SupportsEthernet { get; set; }

        /// <summary>
        /// Module installed into this slot
        /// </summary>
        IModulePackage AssociatedModule { get; set; }
    }
}
