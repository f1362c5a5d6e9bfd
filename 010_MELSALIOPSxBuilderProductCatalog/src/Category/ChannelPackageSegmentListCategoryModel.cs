using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    /// <summary>
    /// Segment list category whose segments hold channel packages. All behaviour comes from
    /// PackageSegmentListCategoryModel; this class fixes the segment type.
    /// </summary>
    [Serializable]
    public class ChannelPackageSegmentListCategoryModel : PackageSegmentListCategoryModel<ISegmentField<IChannelPackage>>, IChannelPackageSegmentListCategoryModel
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ChannelPackageSegmentListCategoryModel" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public ChannelPackageSegmentListCategoryModel(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="ChannelPackageSegmentListCategoryModel" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        protected ChannelPackageSegmentListCategoryModel()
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
            // The copy is created from the same definition so it keeps this concrete type, and
            // CopyTo moves the field state into it.
            var copy = new ChannelPackageSegmentListCategoryModel(Definition);
            CopyTo(copy);
            return copy;
        }
    }
}
