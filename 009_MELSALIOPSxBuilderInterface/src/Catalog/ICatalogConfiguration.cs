using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface for a catalog
    /// </summary>
    public interface ICatalogConfiguration : ICatalogSettings, IDynamicPropertyList
    {
        /// <summary>
        /// Gets or sets the catalog version
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// Gets or sets a comment
        /// </summary>
        string Comment { get; set; }
    }
}
