namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory
{
    /// <summary>
    /// Telefast pre-wired accessory.
    /// </summary>
    public interface ITelefast : IProduct
    {
    }
}
