namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module
{
    /// <summary>
    /// Describes a module
    /// </summary>
    public interface IModule : IProduct
    {
        /// <summary>
        /// Number of channels
        /// </summary>
        int ChannelNumber { get; set; }

        /// <summary>
        /// Logical number
        /// </summary>
        int SlotNumber { get; set; }
    }
}
