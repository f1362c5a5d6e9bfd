/*
 * Image, data sheet file name and page number of a product.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IProductDetails
    {
        string Image { get; set; }
        string DatasheetFileName { get; set; }
        int DatasheetPageNumber { get; set; }
    }
}
