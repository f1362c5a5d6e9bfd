namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory
{
    /// <summary>
    /// Accessory product.
    /// </summary>
    public interface IAccessory : IProduct
    {
    }
}
