/*
 * Marks a product as a device through IDevice, adding no members.
 */
using MELSALIO.PSxBuilder.Interface.Product.Device;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    public class Device : Product, IDevice
    {
    }
}
