#region Using

using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
#endregion Using

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    /// <summary>
    /// Parametric class defining a dynamic instance of a product by a given quantity
    /// This class allows to create a dynamic list of Module/Accessory/Software
    /// </summary>
    /// <typeparam name="T">Package Type (module/accessory/software)</typeparam>
    public class Package<T>:DynamicPropertyList, IPackage<T>
    {
        #region Private Members

        ///<summary>
        /// Custom type parameter (if exist) 
        ///</summary>
        private string type;

        #endregion

        #region Public properties

        ///<summary>
        /// The package generic object
        ///</summary>
        [XmlIgnore]
        public T Object { get; set; }

        ///<summary>
        /// The package quantity
        ///</summary>
        public int Quantity { get; set; }

        ///<summary>
        /// The Object Type name (or custom one)
        ///</summary>
        public string Type { get
            {
                // The runtime type name of the object wins over any stored custom type.
                if (Object != null) return Object.GetType().Name;
                else return type;
            }
            set
            {
                type = value;
            }
        }

        #endregion

        #region Public Method

        ///<summary>
        /// Tells if two objects are the same
        ///</summary>
        public bool Equals(IPackage<T> other)
        {
            // Without an object to compare, falls back to reference equality.
            if (other == null || other.Object == null) return base.Equals(other);
            // Equal only when both the object and the quantity match.
            return other.Object.Equals(this.Object) && other.Quantity == this.Quantity;
        }

        #endregion
    }
}
