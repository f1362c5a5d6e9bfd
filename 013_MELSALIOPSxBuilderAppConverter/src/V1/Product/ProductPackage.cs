/*
 * Pairs a product with a quantity. While a product is attached, Reference and Type report that
 * product's values instead of the stored ones.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using log4net;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    [Serializable]
    public class ProductPackage : ScopedObjectBase, IProductPackage
    {
        #region IProductPackage Members

        private string _reference;
        private string type;


        private IProduct product;
        [XmlIgnore]
        public IProduct Object
        {
            get { return product; }
            set { product = value; }
        }

        /// <summary>
        /// The setter always writes _reference, even while Object is set, so the written value
        /// stays hidden until Object is null. Reference is not [XmlIgnore], so XML output carries
        /// the attached product's reference.
        /// </summary>
        public string Reference
        {
            get { if (Object != null) return Object.Reference; else return _reference; }
            set { _reference = value; }
        }

        [XmlIgnore]
        public string Type
        {
            // GetType().Name gives the runtime class name without its namespace, for example
            // "Option" for an attached Option.
            get { if (Object != null) return Object.GetType().Name; else return type; }
            set { type = value; }
        }

        private int quantity;
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        #endregion
    }
}
