/*
 * A product's price, its discount group and a read-only net price.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IProductPrice
    {
        double Price { get; set; }
        IDiscountGroup DiscountGroup { get; set; }
        double NetPrice { get; }
    }
}
