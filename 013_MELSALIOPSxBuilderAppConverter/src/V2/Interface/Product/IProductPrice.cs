/*
 * Price and DiscountGroup are settable, while NetPrice is get-only.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductPrice
  {
    double Price { get; set; }
    IDiscountGroup DiscountGroup { get; set; }
    double NetPrice { get; }
  }
}
