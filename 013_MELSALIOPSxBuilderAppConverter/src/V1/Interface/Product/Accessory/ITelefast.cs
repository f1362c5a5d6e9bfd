namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory
{
    /// <summary>
    /// Telefast pre-wired accessory.
    /// </summary>
    public interface ITelefast : IProduct
    {
    }
}
