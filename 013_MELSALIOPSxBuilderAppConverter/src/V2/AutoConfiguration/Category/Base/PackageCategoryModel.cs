/*
 * Base for package categories. It records which added field holds the list of per-product package
 * counts, under either the "ChannelCountList" or the "ModuleCountList" association, and exposes
 * that field to subclasses as ProductCountList.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category.Base
{
    public abstract class PackageCategoryModel<TPackage> : CategoryConfigurationModel where TPackage : IProductPackage
    {
        private IPackageListField<TPackage> _productCountField;

        public PackageCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        protected PackageCategoryModel()
        {
        }

        #region IPackageCategoryModel Members

        [XmlIgnore]
        public IPackageListField<TPackage> ProductCountList
        {
            get
            {
                return this._productCountField;
            }
        }

        #endregion

        /// <summary>
        /// Replaces rather than extends the base handler, so the visibility update in
        /// CategoryConfigurationModel.OnFieldAdded does not run here; if both list associations are
        /// added, the later one is kept.
        /// </summary>
        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            switch (field.Association.Field)
            {
                case "ChannelCountList":
                case "ModuleCountList":
                    this._productCountField = (IPackageListField<TPackage>)field;
                    break;
            }
        }
    }
}
