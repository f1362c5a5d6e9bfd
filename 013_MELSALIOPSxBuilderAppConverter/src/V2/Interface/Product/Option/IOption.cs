namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Option
{
    /// <summary>
    /// Option product.
    /// </summary>
    public interface IOption : IProduct
    {
    }
}
