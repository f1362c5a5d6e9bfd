/*
 * Specializes the package list for channel packages, so that products from rule results become
 * ChannelPackageFieldModel entries on this list's association, each holding a channel package
 * whose Object is the product.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType( "ChannelPackageList" )]
    public class ChannelPackageListFieldModel : PackageListFieldModel<IChannelPackage>, IChannelPackageListField
    {
        #region Constructors

        public ChannelPackageListFieldModel(IFieldAssociation association) : base(association) {
        }

        public ChannelPackageListFieldModel() {
        }

        #endregion

        /// <summary>
        /// Replaces the base version, which returns null. The base list calls this for each product
        /// in a query result, and for each new package that no existing field matches when
        /// quantities are preserved.
        /// </summary>
        protected override IPackageField<IChannelPackage> CreateEmptyPackageField(IProduct product) {
            return new ChannelPackageFieldModel(Association) {Value = new ChannelPackage() {Object = product}};
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null) {
            var target = new ChannelPackageListFieldModel(Association);
            CopyTo(target);
            return target;
        }
    }
}
