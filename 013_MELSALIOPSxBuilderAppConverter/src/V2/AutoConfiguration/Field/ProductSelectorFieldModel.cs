/*
 * Specialises the product package field for a product selector, serialized under the XML type
 * ProductSelectorField. It adds Catalog and ProfileName attributes and fixes the catalog name the
 * base uses. CopyTo and Duplicate carry these two attributes along with the base state.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    [XmlType("ProductSelectorField")]
    public class ProductSelectorFieldModel : ProductPackageFieldModel, IProductSelectorField
    {
        private string _catalog;
        private string _profileName;

        public ProductSelectorFieldModel(IFieldAssociation association) : base(association)
        {
        }

        protected ProductSelectorFieldModel() : base()
        {
        }

        protected override string CatalogName
        {
            get
            {
                // Returns a fixed name, so every instance reports the same catalog regardless of
                // its Catalog attribute.
                return "Phaseo";
            }
        }

        [XmlAttribute]
        public string Catalog
        {
            get { return _catalog; }
            set { _catalog = value; }
        }
        [XmlAttribute]
        public string ProfileName
        {
            get{return _profileName;}
            set { _profileName = value; }
        }

        public override void CopyTo(IFieldValue<IProductPackage> target)
        {
            base.CopyTo(target);
            // Throws InvalidCastException if the target does not implement IProductSelectorField.
            var selectorTarget = (IProductSelectorField) target;
            // ProfileName is copied when the target is a product selector field model.
            selectorTarget.Catalog = this.Catalog;
            var targetModel = target as ProductSelectorFieldModel;
            if (targetModel != null)
                targetModel.ProfileName = this.ProfileName;
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
        {
            // Uses the association passed in if there is one, otherwise this field's own.
            var cloned = new ProductSelectorFieldModel(association ?? this.Association);
            this.CopyTo(cloned);

            return cloned;
        }
    }
}
