/*
 * Binds PackageSegmentListCategoryModel to segments of IProductPackage, so segment handling comes
 * from the base, and adds a type-preserving Duplicate.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category.Base;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class ProductPackageSegmentListCategoryModel :
        PackageSegmentListCategoryModel<ISegmentField<IProductPackage>>,
        IProductPackageSegmentListCategoryModel
    {
        public ProductPackageSegmentListCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        /// <summary>
        /// Builds an instance without a definition, leaving Definition unset.
        /// </summary>
        protected ProductPackageSegmentListCategoryModel()
        {
        }

        /// <summary>
        /// Rebuilds from the same Definition so the copy has this concrete type, and then CopyTo
        /// transfers the state.
        /// </summary>
        public override ICategoryConfiguration Duplicate()
        {
            var result = new ProductPackageSegmentListCategoryModel(Definition);
            CopyTo(result);
            return result;
        }
    }
}
