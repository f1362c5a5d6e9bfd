/*
 * Names the catalog and catalog family that an entry belongs to.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface ICatalogIdentifier
  {
    string CatalogName { get; set; }
    string CatalogFamily { get; set; }
  }
}
