using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel
{
    /*************************************************/

    public interface ICategoryGroupDefinition : IConfigurationItem
    {
        /// <summary>
        /// Aims: Duplicate an ICategoryGroup based on the properties of the ICategoryGroupDefinition
        /// </summary>
        /// <returns></returns>
        ICategoryGroupConfiguration Duplicate();
    }

    /*************************************************/
}
