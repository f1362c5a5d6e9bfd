namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory
{
    /// <summary>
    /// Terminal block accessory.
    /// </summary>
    public interface ITerminalBlock : IProduct
    {
    }
}
