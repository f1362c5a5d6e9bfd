/*
 * Product package field that also carries settable catalog and profile names as plain strings.
 */
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field
{
    public interface IProductSelectorField : IProductPackageField
    {
        string Catalog { get; set; }

        string ProfileName { get; set; }
    }
}
