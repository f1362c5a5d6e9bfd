using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
    // This field is used for selecting the Product Package among all previously determined available products and packages

    /*************************************************/

    public interface IProductPackageSelectionField : IFilteredFieldWithSingleValue<IPackageField<IProductPackage>>
    {
        // Defines the selected Product
        IProduct SelectedProduct { get; set; }
        // Defines the Available Products
        
        IEnumerable<IProduct> AvailableProducts { get; set; }
        // Defines the Reference used for product search
        string Reference { get; set; }

    }

    /*************************************************/
}
