using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;

    /// <summary>
    /// Represent a slot in a rack.
    /// Contains a reference to the rack and a module
    /// </summary>
    public interface ISlot
    {
        /// <summary>
        /// Position of the slot in its rack.
        /// </summary>
        int Position { get; set; }
        /// <summary>
        /// What the slot accepts, checked against module needs.
        /// </summary>
        bool SupportsBusX { get; set; }
        bool SupportsEthernet { get; set; }
        /// <summary>
        /// Module placed in the slot.
        /// </summary>
        IModulePackage AssociatedModule { get; set; }
    }
}
