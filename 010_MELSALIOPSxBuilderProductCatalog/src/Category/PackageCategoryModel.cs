/*
 * Tracks the category's package list field: when a field whose association is named
 * ChannelCountList or ModuleCountList is added, it is cast and kept, then exposed as
 * ProductCountList for derived categories to read.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    public abstract class PackageCategoryModel<TPackage> : CategoryConfigurationModel
        where TPackage : IProductPackage
    {
        IPackageListField<TPackage> _productCountField;

        public PackageCategoryModel(ICategoryDefinition definition) : base(definition)
        {}
        protected PackageCategoryModel() : base()
        {}

        [XmlIgnore]
        public IPackageListField<TPackage> ProductCountList
        {
            get { return _productCountField; }
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            switch (field.Association.Field){
                case "ChannelCountList":
                case "ModuleCountList":
                    // A later field with either name replaces the one kept before, and a field of
                    // another type makes this cast throw.
                    _productCountField = (IPackageListField<TPackage>)field;
                    break;
            }
        }
    }
}
