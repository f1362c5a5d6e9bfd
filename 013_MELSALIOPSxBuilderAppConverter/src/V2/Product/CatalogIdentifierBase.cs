/*
 * Catalog identifier whose name is written as an XML attribute, while its family is left out of
 * XML serialization.
 */
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class CatalogIdentifierBase : ICatalogIdentifier
    {
        #region Properties functions

		[XmlAttribute]
		public virtual string CatalogName { get; set; }

        /// <summary>
        /// This value is lost on an XML round trip and must be set again after deserializing.
        /// </summary>
        [XmlIgnore]
        public virtual string CatalogFamily { get; set; }

        #endregion
    }
}
