using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Device
{
    /// <summary>
    /// Device product.
    /// </summary>
    public interface IDevice : IProduct
    {
    }
}
