/*
 * Adds a label, an integer power consumption and a ruggedized reference to a product.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IRubbishProduct
  {
    string Label { get; set; }
    int PowerConsumption { get; set; }
    string RuggedizedReference { get; set; }
  }
}
