/*
 * Pairs a product with a quantity. Type reports the product's runtime type name, and Equals
 * compares both product and quantity.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Runtime.Remoting.Messaging;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    public class Package<T> : DynamicPropertyList, IPackage<T> where T : IProduct
    {
        private string type;

        [XmlIgnore]
        public T Object { get; set; }

        public int Quantity { get; set; }

        public string Type
        {
            get
            {
                // With no product set, the last assigned type string is returned instead.
                if (Object != null)
                {
                    return Object.GetType().Name;
                }
                else
                    return type;
            }

            set
            {
                type = value;
            }

        }

        public bool Equals(IPackage<T> other)
        {
            // Without another package or its product, the comparison falls back to base equality.
            if (null == other || null == other.Object)
                return base.Equals(other);

            return other.Object.Equals(this.Object) && other.Quantity == this.Quantity;
        }


    }
}
