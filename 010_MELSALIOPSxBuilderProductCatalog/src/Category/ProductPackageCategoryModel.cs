using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    /// <summary>
    /// Package list category typed for product packages. All behaviour comes from
    /// PackageCategoryModel; this class fixes the package type and the interface.
    /// </summary>
    [Serializable]
    public class ProductPackageCategoryModel : PackageCategoryModel<IProductPackage>, IProductPackageListCategoryModel
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ProductPackageCategoryModel" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public ProductPackageCategoryModel(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="ProductPackageCategoryModel" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        protected ProductPackageCategoryModel()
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
            var copy = new ProductPackageCategoryModel(Definition);
            CopyTo(copy);
            return copy;
        }
    }
}
