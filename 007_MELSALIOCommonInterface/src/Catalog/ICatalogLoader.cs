/*
 * Exposes a catalog, with Load reporting success as a bool.
 */
namespace MELSALIO.Common.Interface.Catalog
{
    public interface ICatalogLoader
    {
        ICatalog Catalog { get; }

        bool Load();
    }
}
