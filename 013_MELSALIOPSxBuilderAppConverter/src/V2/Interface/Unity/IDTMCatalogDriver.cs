namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    /// <summary>
    /// Interface that describes a DTM Catalog driver tool
    /// </summary>
    public interface IDTMCatalogDriver
    {
        /// <summary>
        /// Checks if the DTM catalog is up to date
        /// </summary>
        /// <returns>true if the DTM catalog is up to date, false otherwize</returns>
        bool IsDTMCatalogUpToDate();

        /// <summary>
        /// Updates the DTM catalog
        /// </summary>
        /// <returns>true if all is fine</returns>
        bool UpdateDTMCatalog();

        /// <summary>
        /// Disposes all resources for this object
        /// </summary>
        void Dispose();
    }
}
