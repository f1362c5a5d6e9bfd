using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Accessory
{
    /// <summary>
    /// Other accessory product.
    /// </summary>
    public interface IOtherProduct : IAccessory
    {
    }
}
