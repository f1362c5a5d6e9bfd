using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Accessory
{
    /// <summary>
    /// Terminal block accessory.
    /// </summary>
    public interface ITerminalBlock : IAccessory
    {
    }
}
