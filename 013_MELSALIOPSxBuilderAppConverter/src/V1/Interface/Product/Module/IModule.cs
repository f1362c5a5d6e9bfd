namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module
{
    /// <summary>
    /// Extended through DiscreteModules, AnalogicModules, ExpertModules, Ethernet, STB
    /// </summary>
    public interface IModule : IProduct
    {
        /// <summary>
        /// Channel and slot counts used by the channel and module limit checks.
        /// </summary>
        int ChannelNumber { get; set; }
        int SlotNumber { get; set; }
    }
}
