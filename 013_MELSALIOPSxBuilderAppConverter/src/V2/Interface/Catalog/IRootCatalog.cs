/*
 * A catalog that also holds four settable sub-catalogs, for configuration, edition, generation and
 * selection.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    /*************************************************/

    public interface IRootCatalog : ICatalog
    {
        ICatalog Configuration { get; set; }

        ICatalog Edition { get; set; }

        ICatalog Generation { get; set; }

        ICatalog Selection { get; set; }
    }

    /*************************************************/
}
