using System;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    /// <summary>
    /// Plain category with no field hooks of its own; it only gives the base model a concrete type
    /// for definitions without special handling.
    /// </summary>
    [Serializable]
    public class StandardCategory : CategoryConfigurationModel, IStandardCategory
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="StandardCategory" /> class.
        /// </summary>
        /// <param name="definition">The category definition.</param>
        public StandardCategory(ICategoryDefinition definition)
            : base(definition)
        {
        }

        /// <summary>
        ///     Prevents a default instance of the <see cref="StandardCategory" /> class from being created.
        /// </summary>
        /// <remarks>
        ///     This constructor is needed to support deserialisation.
        /// </remarks>
        private StandardCategory()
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
            // Duplicate is overridden so that the copy stays a StandardCategory; CopyTo carries
            // over the field state.
            var copy = new StandardCategory(Definition);
            CopyTo(copy);
            return copy;
        }
    }
}
