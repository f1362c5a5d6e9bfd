/*
 * Adds catalog and profile name strings to a product package field.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    /*************************************************/

    public interface IProductSelectorField : IProductPackageField
    {
        /// <summary>
        /// Catalog is named by a string, not held as an ICatalog reference.
        /// </summary>
        string Catalog { get; set; }

        string ProfileName { get; set; }
    }

    /*************************************************/
}
