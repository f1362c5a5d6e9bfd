/*
 * Package holding one product, with its reference and quantity serialized as XML attributes.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
	[Serializable]
    public class ProductPackage : Package<IProduct>, IProductPackage
    {
        #region Member variables

        [XmlAttribute]
        public string Reference 
        {
            get { 
                // An attached product's reference takes precedence, and the stored field is read
                // only when Object is null.
                if (base.Object != null) return base.Object.Reference;
                return this._reference;
            }
            set {
                // Setting always stores the value, even while the getter ignores it because an
                // object is attached.
                this._reference = value;
            }
        }
    
        private string _reference;

        [XmlAttribute]
        [DefaultValue(0)]
        public int Quantity { get; set; }
	
        #endregion
    }
}
