/*
 * Names the catalog and the family an item belongs to; IItemPackage, IProfile and IUserFilter all
 * include it.
 */
namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface ICatalogIdentifier
    {
        string CatalogName { get; set; }
        string CatalogFamily { get; set; }
    }
}
