/*
 * Binds the generic PackageCategoryModel to IProductPackage and adds only a Duplicate that keeps
 * this concrete type.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category.Base;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class ProductPackageCategoryModel :
        PackageCategoryModel<IProductPackage>,
        IProductPackageListCategoryModel
    {
        public ProductPackageCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        protected ProductPackageCategoryModel()
        {
        }

        /// <summary>
        /// Creates a new instance from the same Definition and lets CopyTo fill it, so the result
        /// is again a ProductPackageCategoryModel.
        /// </summary>
        public override ICategoryConfiguration Duplicate()
        {
            var result = new ProductPackageCategoryModel(Definition);
            CopyTo(result);
            return result;
        }
    }
}
