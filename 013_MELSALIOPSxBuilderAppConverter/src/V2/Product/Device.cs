/*
 * Marks a product as a device: Product plus IDevice, with nothing added.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class Device : Product, IDevice
    {
    }
}
