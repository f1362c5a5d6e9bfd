/*
 * Holds a product's category and category group names.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProductEdition
  {
    string CategoryGroup { get; set; }
    string Category { get; set; }
  }
}
