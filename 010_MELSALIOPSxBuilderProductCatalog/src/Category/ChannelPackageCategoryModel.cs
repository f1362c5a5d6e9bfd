using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    /// <summary>
    /// Package list category typed for channel packages. All behaviour comes from
    /// PackageCategoryModel; this class fixes the package type and the interface.
    /// </summary>
    [Serializable]
    public class ChannelPackageCategoryModel : PackageCategoryModel<IChannelPackage>, IChannelPackageListCategoryModel
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ChannelPackageCategoryModel" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public ChannelPackageCategoryModel(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="ChannelPackageCategoryModel" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        protected ChannelPackageCategoryModel()
        {
        }

        /// <summary>
        ///     Duplicate this category configuration model.
        /// </summary>
        /// <returns>
        ///     A copy of the configuration item.
        /// </returns>
        public override ICategoryConfiguration Duplicate()
        {
            // Duplicate is overridden so that the copy keeps this concrete type; CopyTo then
            // carries over the field state.
            var copy = new ChannelPackageCategoryModel(Definition);
            CopyTo(copy);
            return copy;
        }
    }
}
