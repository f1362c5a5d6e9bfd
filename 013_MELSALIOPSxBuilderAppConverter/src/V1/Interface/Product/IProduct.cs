using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;

    /// <summary>
    /// Base Interface class for catalog products (RACKS, MODULES, SOFTWARES)
    /// </summary>
    public interface IProduct : IScopedObject
    {
        /// <summary>
        /// Catalogue data common to racks, modules and software.
        /// </summary>
        string Label { get; set; }
        string CategoryGroup { get; set; }
        string Category { get; set; }
        /// <summary>
        /// This is the reference of this product as known by the customer
        /// </summary>
        string Reference { get; set; }
        /// <summary>
        /// Reference used when ruggedized hardware is chosen.
        /// </summary>
        string RuggedizedReference { get; set; }
        string Family { get; set; }
        string Type { get; set; }
        string LongDescription { get; set; }
        string ShortDescription { get; set; }
        /// <summary>
        /// Consumption of the product, as used by packages.
        /// </summary>
        int PowerConsumption { get; set; }
        string HardwareVersion { get; set; }
        string SoftwareVersion { get; set; }
        string Image { get; set; }
        /// <summary>
        /// For obsolete products, ReplacedWith names the successor and ReplacementProduct holds it.
        /// </summary>
        bool Obsolete { get; set; }
        string ReplacedWith { get; set; }
        IProduct ReplacementProduct { get; set; }
        /// <summary>
        /// Price as a double.
        /// </summary>
        double Price { get; set; }
        string DatasheetFileName { get; set; }
        /// <summary>
        /// Page of the datasheet file for this product.
        /// </summary>
        int DatasheetPageNumber { get; set; }
        IEnumerable<IAccessory> AvailableAccessories { get; }
        /// <summary>
        /// Query whose results make up AvailableAccessories.
        /// </summary>
        string AvailableAccessoriesQuery { get; set; }
    }
}
