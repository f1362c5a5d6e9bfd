/*
 * Product subclass that adds no members of its own and marks the object as an accessory through
 * IAccessory.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Accessory
{
    public class Accessory : Product, IAccessory
    {
        #region Constructors
        public Accessory() { }
        #endregion
    }     
}
