/*
 * A catalog product that combines dynamic properties with commercial status, details, versions,
 * edition, associations, price and extra fields.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IProduct : IDynamicPropertyList, IProductCommercialStatus, IProductDetails, IProductVersion, IProductEdition, IProductAssociation, IProductPrice, IRubbishProduct
    {
        string Reference { get; set; }
        string Family { get; set; }
        string Type { get; set; }
        string LongDescription { get; set; }
        string ShortDescription { get; set; }
    }
}
