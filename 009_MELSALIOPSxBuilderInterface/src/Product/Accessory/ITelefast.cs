using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Accessory
{
    /// <summary>
    /// Telefast pre-wired accessory.
    /// </summary>
    public interface ITelefast : IAccessory
    {
    }
}
