/*
 * Binds the generic package field to channel packages: wrapping a product builds a ChannelPackage
 * whose Object is that product, and duplication copies this field's state into a new instance on
 * the same association.
 */
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType( "ChannelPackageField" )]
    public class ChannelPackageFieldModel : PackageFieldModel<IChannelPackage>, IChannelPackageField
    {
        #region Constructors

        public ChannelPackageFieldModel(IFieldAssociation association) : base(association) {
        }

        protected ChannelPackageFieldModel() {
        }

        #endregion
        
        /// <summary>
        /// Only Object is set, so every other property of the new package keeps its default.
        /// </summary>
        protected override IChannelPackage CreateNewPackage( IProduct product ) {
            return new ChannelPackage {Object = product};
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null) {
            var target = new ChannelPackageFieldModel(Association);
            CopyTo(target);
            return target;
        }
    }
}
