/*
 * Generic holder pairing one object with a quantity. Type reports the runtime class name of the
 * held object and falls back to the stored string only while Object is null, so a Type that was
 * set is hidden once an object is present.
 */
#region

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

#endregion

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    public class Package<T> : ScopedObjectBase, IPackage<T>
    {
        #region Fields

        private T _object;
        private int _quantity;
        private string _type;

        #endregion

        #region IPackage<T> Members

        public T Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public string Type
        {
            get { return (null != Object ? Object.GetType().Name : _type); }
            set { _type = value; }
        }

        #endregion
    }
}
