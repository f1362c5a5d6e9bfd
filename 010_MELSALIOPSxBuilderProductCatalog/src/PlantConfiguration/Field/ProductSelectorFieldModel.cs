/*
 * Product package field for product selection that adds two XML attributes, Catalog and
 * ProfileName, on top of ProductPackageFieldModel and fixes the catalog name it reports. Duplicate
 * and CopyTo are overridden together, so copies carry these attributes as well as the base package
 * state.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field
{
    [XmlType("ProductSelectorField")]
    public class ProductSelectorFieldModel :
        MELSALIO.PSxBuilder.ProductCatalog.Field.ProductPackageFieldModel,
        IProductSelectorField
    {
        private string _catalog;
        private string _profileName;

        // ============================================================================ Constructors
        public ProductSelectorFieldModel(IFieldAssociation association)
            : base(association)
        { }

        /// <summary>
        /// Parameterless constructor with no association, open to derived classes.
        /// </summary>
        protected ProductSelectorFieldModel()
        { }

        // ============================================================================ Properties
        protected override string CatalogName
        {
            get
            {
                // This always returns the same constant, whatever the Catalog attribute holds; the
                // two values are independent.
                return "Phaseo";
            }
        }

        /// <summary>
        /// Catalog and ProfileName are plain backing-field properties serialised as attributes of
        /// the ProductSelectorField element, and nothing here validates them.
        /// </summary>
        [XmlAttribute]
        public string Catalog
        {
            get { return _catalog; }
            set { _catalog = value; }
        }

        [XmlAttribute]
        public string ProfileName
        {
            get { return _profileName; }
            set { _profileName = value; }
        }

        /// <summary>
        /// Catalog and ProfileName are copied after the base state. The cast throws
        /// if the target does not implement IProductSelectorField.
        /// </summary>
        public override void CopyTo(IFieldValue<IProductPackage> target)
        {
            base.CopyTo(target);
            var productSelectorTarget = (IProductSelectorField)target;
            productSelectorTarget.Catalog = Catalog;
            // ProfileName is set only when the target is a ProductSelectorFieldModel; any other
            // IProductSelectorField gets Catalog but keeps its own profile name.
            var selectorModelTarget = target as ProductSelectorFieldModel;
            if (selectorModelTarget != null)
                selectorModelTarget.ProfileName = ProfileName;
        }

        // ============================================================================ Copying
        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // Creating a ProductSelectorFieldModel keeps Catalog through the overridden CopyTo.
            // The association argument is used when given, otherwise the current association.
            ProductSelectorFieldModel copy = new ProductSelectorFieldModel(association ?? Association);
            CopyTo(copy);
            return copy;
        }
    }
}
