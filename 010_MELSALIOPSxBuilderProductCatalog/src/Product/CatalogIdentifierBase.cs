/*
 * Base for catalog-bound objects, holding a catalog name and family; only the name is written to
 * XML, as an attribute.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    using MELSALIO.PSxBuilder.Interface.Product;
    using System.Xml.Serialization;
    
    public class CatalogIdentifierBase : ICatalogIdentifier
    {
        #region ICatalogIdentifier Members

        [XmlAttribute]
        public virtual string CatalogName { get; set; }

        [XmlIgnore]
        public virtual string CatalogFamily { get; set; }

        #endregion
    }
}
