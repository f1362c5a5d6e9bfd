/*
 * Product subclass that adds no members and marks the object as a device.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Device;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    public class Device : Product, IDevice
    {
        #region constructor
        public Device() { }
        #endregion
    }
}
