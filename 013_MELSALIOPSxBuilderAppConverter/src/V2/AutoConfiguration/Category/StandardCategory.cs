/*
 * Category with no fields of its own beyond CategoryConfigurationModel; it only supplies a
 * Duplicate that keeps its concrete type.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class StandardCategory : CategoryConfigurationModel, IStandardCategory
    {
        private StandardCategory()
        {
        }

        public StandardCategory(ICategoryDefinition definition) : base(definition)
        {
        }

        /// <summary>
        /// New instance from the same Definition, filled by CopyTo.
        /// </summary>
        public override ICategoryConfiguration Duplicate()
        {
            var result = new StandardCategory(Definition);
            CopyTo(result);
            return result;
        }
    }
}
