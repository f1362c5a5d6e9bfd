/*
 * Root catalog that is itself an ICatalog and holds four sub-catalogs: configuration, edition,
 * generation and selection.
 */
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface for the catalog 
    /// </summary>
    public interface IRootCatalog : ICatalog, IDynamicPropertyList
    {
        ICatalog Configuration { get; set; }
        ICatalog Edition { get; set; }
        ICatalog Generation { get; set; }
        ICatalog Selection { get; set; }
    }
}
