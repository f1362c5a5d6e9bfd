/*
 * Concrete item type that can be built empty or from an existing item, and whose Clone override
 * produces a fresh instance of this same type.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class AdditionnalItemBase : Item, IAdditionnalItem
    {
        #region Constructors can be used to create new instances of the class.

        public AdditionnalItemBase(Item item)
        {
            this.Clone(ref item);
        }

        public AdditionnalItemBase()
        {
        }

        #endregion

        #region Cloner

        public override object Clone()
        {
            // Clone starts from a blank instance and hands it by reference to the inherited Clone
            // helper along with this one.
            AdditionnalItemBase myNewItem = new AdditionnalItemBase();
            Item customItem = myNewItem;
            this.Clone(ref customItem);
            // Returns whatever the ref variable holds after the helper call.
            return (customItem);
        }

        #endregion
    }
}
