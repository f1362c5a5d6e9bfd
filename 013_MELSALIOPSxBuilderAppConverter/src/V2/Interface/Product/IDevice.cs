namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Device product.
    /// </summary>
    public interface IDevice : IProduct
    {
    }
}
