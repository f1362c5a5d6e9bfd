namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Represent all the entities of a plant that can have a modules pool and spare modules 
    /// </summary>
    public interface IModulePoolContainer
    {
        /// <summary>
        /// Get or set the module pool associated with that entity
        /// </summary>
        IModulePool AssociatedModulePool { get; set; }
    }
}
