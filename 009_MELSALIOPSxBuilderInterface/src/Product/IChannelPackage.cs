namespace MELSALIO.PSxBuilder.Interface.Product
{
    /// <summary>
    /// Product package counted in channels.
    /// </summary>
    public interface IChannelPackage : IProductPackage
    {
    }
}
