/*
 * Describes one configuration row of a catalog: version, name, family and display switches, each
 * serialized as an XML attribute by XmlSerializer. It derives from DynamicPropertyList so it can
 * be built like any other catalog row.
 */
using System;
using System.Xml.Serialization;

using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Catalog;

using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog
{
    public class CatalogConfiguration : DynamicPropertyList, ICatalogConfiguration
    {
        /// <summary>
        /// Every bool other than DisplaySubProfileQuantity starts false; only this one is switched
        /// on by default.
        /// </summary>
        public CatalogConfiguration()
        {
            DisplaySubProfileQuantity = true; // default
        }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string Comment { get; set; }

        [XmlAttribute]
        public string CatalogName { get; set; }

        /// <summary>
        /// Its name matches RootCatalog.CATALOG_FAMILY_PROPERTY_NAME, the key
        /// RootCatalog.Initialize reads from the last configuration row.
        /// </summary>
        [XmlAttribute]
        public string CatalogFamily { get; set; }

        [XmlAttribute]
        public bool DisplayNavigationBar { get; set; }

        [XmlAttribute]
        public bool AllowNavigation { get; set; }

        [XmlAttribute]
        public bool AllowMultipleProfile { get; set; }

        [XmlAttribute]
        public string SelectorTitle { get; set; }

        [XmlAttribute]
        public bool DisplayProfileQuantity { get; set; }

        [XmlAttribute]
        public bool DisplaySubProfileQuantity { get; set; }

        [XmlAttribute]
        public bool HideReference { get; set; }
    }
}
