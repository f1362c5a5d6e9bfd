namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface holding category group definition
    /// </summary>
    public interface ICategoryGroupDefinition : IConfigurationItem
    {
        /// <summary>
        /// Creates a new group configuration from this definition.
        /// </summary>
        ICategoryGroupConfiguration Duplicate();
    }
}
