namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;

    /// <summary>
    /// Abstraction for the profile -> software -> sub profile -> file hierarchy 
    /// </summary>
    public interface ISubProfile
    {
        /// <summary>
        /// Packages belonging to this sub profile.
        /// </summary>
        List<IProductPackage> Packages { get; set; }
    }
}
