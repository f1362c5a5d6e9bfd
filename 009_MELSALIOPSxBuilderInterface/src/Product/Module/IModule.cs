/*
 * A product with settable channel and slot numbers; IMXXModule and ISTBModule build on it.
 */
using MELSALIO.Common.Interface.Product;
namespace MELSALIO.PSxBuilder.Interface.Product.Module
{
    public interface IModule : IProduct
    {
        int ChannelNumber { get; set; }
        int SlotNumber { get; set; }
    }
}
