/*
 * Links a product to its accessory and option product lists.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IProductAssociation
    {
        IProductList AccessoryList { get; set; }
        IProductList OptionList { get; set; }
    }
}
