/*
 * Package entries pairing a product with a quantity; ChannelPackage adds nothing to
 * ProductPackage.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Product;

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    [Serializable]
    public class ProductPackage : Package<Common.Interface.Product.IProduct>, PSxBuilder.Interface.Product.IProductPackage
    {
        #region Properties
        private string _reference;
        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        [XmlAttribute]
        public string Reference
        {
            get
            {
                // The wrapped product's reference wins whenever Object is set; the stored value,
                // from the setter or the XML attribute, is returned only while Object is null.
                if (this.Object != null)
                {
                    return this.Object.Reference;

                }
                return this._reference;
            }
            set
            {
                // Stores the value even when Object is set, while the getter keeps returning the
                // product's reference.
                this._reference = value;
            }
        }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [DefaultValue(0)]
        [XmlAttribute]
        public int Quantity { get; set; }

        #endregion
    }

    public class ChannelPackage : ProductPackage, IChannelPackage
    {
    }
}
