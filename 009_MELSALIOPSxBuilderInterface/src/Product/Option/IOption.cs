using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Option
{
    /// <summary>
    /// Option product.
    /// </summary>
    public interface IOption : IProduct
    {
    }
}
