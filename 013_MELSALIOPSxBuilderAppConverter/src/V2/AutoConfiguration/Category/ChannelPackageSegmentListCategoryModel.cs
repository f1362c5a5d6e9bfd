/*
 * Binds PackageSegmentListCategoryModel to segments of IChannelPackage, so segment handling comes
 * from the base, and adds a type-preserving Duplicate.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category.Base;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class ChannelPackageSegmentListCategoryModel :
        PackageSegmentListCategoryModel<ISegmentField<IChannelPackage>>,
        IChannelPackageSegmentListCategoryModel
    {
        public ChannelPackageSegmentListCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        /// <summary>
        /// Builds an instance without a definition, leaving Definition unset.
        /// </summary>
        protected ChannelPackageSegmentListCategoryModel()
        {
        }

        /// <summary>
        /// Rebuilds from the same Definition so the copy has this concrete type, and then CopyTo
        /// transfers the state.
        /// </summary>
        public override ICategoryConfiguration Duplicate()
        {
            var result = new ChannelPackageSegmentListCategoryModel(Definition);
            CopyTo(result);
            return result;
        }
    }
}
