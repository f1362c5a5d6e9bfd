/*
 * Holds a product's image and datasheet file name with a page number.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductDetails
  {
    string Image { get; set; }
    string DatasheetFileName { get; set; }
    int DatasheetPageNumber { get; set; }
  }
}
