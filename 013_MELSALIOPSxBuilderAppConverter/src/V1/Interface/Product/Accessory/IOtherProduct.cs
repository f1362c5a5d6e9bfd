namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory
{
    /// <summary>
    /// Other accessory product.
    /// </summary>
    public interface IOtherProduct : IProduct
    {
    }
}
