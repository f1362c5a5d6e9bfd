/*
 * Loads a catalog and exposes it; Load reports success as a boolean.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    /*************************************************/

    public interface ICatalogLoader
    {
        ICatalog Catalog { get; }

        bool Load();
    }

    /*************************************************/
}
