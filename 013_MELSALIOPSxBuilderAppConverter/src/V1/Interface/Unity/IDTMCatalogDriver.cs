namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
    /// <summary>
    /// Tool to temporarily swap DTM library used to parse the .hwd file
    /// Need the official "DtmUpdater.exe" command line tool
    /// </summary>
    public interface IDTMCatalogDriver
    {
        /// <summary>
        /// Checks the DTM catalogue before UpdateDTMCatalog swaps it.
        /// </summary>
        bool IsDTMCatalogUpToDate();
        bool UpdateDTMCatalog();
        /// <summary>
        /// Call when finished so the swapped library is handled.
        /// </summary>
        void Dispose();
    }
}
