/*
 * Abstract base for catalog meta-model objects. It adds name, description, tooltip and visibility
 * properties to the DynamicPropertyList it inherits, and keeps a back-reference to its owning
 * catalog.
 */
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Core
{
    public abstract class MetaModelObjectBase : DynamicPropertyList, IConfigurationItem, IVisibility
    {
        #region Properties

        /// <summary>
        /// Excluded from XML serialization, so the catalog link is not written out and must be
        /// assigned again after loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ICatalog Catalog { get; set; }
        
        public string Name { get; set; }

        public string ShortDescription { get; set; }

        public string LongDescription { get; set; }

        public string Tooltip { get; set; }

        /// <summary>
        /// A no-op hook that derived types may override.
        /// </summary>
        public virtual void Reset()
        {
            return;
        }

		#endregion

		#region IVisibility Members

        public bool IsVisible { get; set; }
        #endregion
    }
}
