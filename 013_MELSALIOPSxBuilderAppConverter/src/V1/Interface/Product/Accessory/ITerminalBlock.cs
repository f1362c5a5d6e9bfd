namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory
{
    /// <summary>
    /// Terminal block accessory.
    /// </summary>
    public interface ITerminalBlock : IProduct
    {
    }
}
