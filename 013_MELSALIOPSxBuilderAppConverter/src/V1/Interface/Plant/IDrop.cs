namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    /// <summary>
    /// The object associated with a remote CPU
    /// </summary>
    public interface IDrop : IModulePoolContainer, IUniqueElement, IScopedObject
    {
        /// <summary>
        /// AreaName ties the drop back to its owning area by name rather than by reference.
        /// </summary>
        string AreaName { get; set; }
        List<IRackPackage> RackList { get; set; }
    }
}
