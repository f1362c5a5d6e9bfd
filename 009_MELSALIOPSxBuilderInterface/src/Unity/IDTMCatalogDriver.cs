/*
 * Checks and updates a DTM catalog; Dispose is declared directly rather than through IDisposable,
 * so callers must call it explicitly.
 */
namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IDTMCatalogDriver
    {
        bool IsDTMCatalogUpToDate();
        bool UpdateDTMCatalog();
        void Dispose();
    }
}
