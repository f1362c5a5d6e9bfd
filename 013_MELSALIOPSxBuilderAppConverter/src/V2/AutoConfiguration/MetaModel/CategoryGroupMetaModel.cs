/*
 * Definition of a category group. Each Duplicate call returns a new
 * CategoryGroupConfigurationModel bound to this definition, with no reflection lookup.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.MetaModel
{
    public class CategoryGroupMetaModel : MetaModelObjectBase, ICategoryGroupDefinition
    {
        public ICategoryGroupConfiguration Duplicate()
        {
            return new CategoryGroup.CategoryGroupConfigurationModel(this);
        }
    }
}
