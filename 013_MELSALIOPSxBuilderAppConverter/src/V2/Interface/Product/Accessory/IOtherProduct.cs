namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory
{
    /// <summary>
    /// Other accessory product.
    /// </summary>
    public interface IOtherProduct : IProduct
    {
    }
}
