using System;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Interface for a field containing a product package
    /// </summary>
    public interface IProductPackageSelectionField : IFilteredFieldWithSingleValue<IPackageField<IProductPackage>>, IAvailableProductList
    {
        /// <summary>
        /// Gets or sets the selected product
        /// </summary>
        IProduct SelectedProduct { get; set; }
        
        /// <summary>
        /// Gets or sets the reference of the selected product
        /// </summary>
        String Reference { get; set; }
    }
}
