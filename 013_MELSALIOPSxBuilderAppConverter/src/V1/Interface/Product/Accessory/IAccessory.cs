namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory
{
    /// <summary>
    /// Accessory product.
    /// </summary>
    public interface IAccessory : IProduct
    {
    }
}
