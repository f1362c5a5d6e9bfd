namespace MELSALIO.Common.Interface.Product
{
    /// <summary>
    /// Accessory product (cables, Telefast, terminal blocks, other accessories).
    /// </summary>
    public interface IAccessory : IProduct
    {
    }
}
