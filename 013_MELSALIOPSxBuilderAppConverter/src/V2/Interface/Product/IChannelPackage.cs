namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Product package counted in channels.
    /// </summary>
    public interface IChannelPackage : IProductPackage
    {
    }
}
