/*
 * Category group and category of a product, as strings.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IProductEdition
    {
        string CategoryGroup { get; set; }
        string Category { get; set; }
    }
}
