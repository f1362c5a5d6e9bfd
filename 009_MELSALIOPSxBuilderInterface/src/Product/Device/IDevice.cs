using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Device
{
    /// <summary>
    /// Device product.
    /// </summary>
    public interface IDevice : IProduct
    {
    }
}
