using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Option
{
    /// <summary>
    /// Option product.
    /// </summary>
    public interface IOption : IProduct
    {
    }
}
