using System;
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum
{
    /// <summary>
    /// Identify the different type of catalog under ProductSelector
    /// </summary>
    public enum CatalogTypeEnum
    {
        /// <summary>
        /// All the catalog backends.
        /// </summary>
        [Description("")]
        All = 0,

        /// <summary>
        /// Identify the device only catalog.
        /// </summary>
        [Description("Device")]
        Device,

        /// <summary>
        /// Identify the PAC generation catalog.
        /// </summary>
        [Description("PACCatalog")]
        PACCatalog,

        /// <summary>
        /// Identify the Network module generation catalog.
        /// </summary>
        [Description("Network")]
        Network = 1 << 2,

        /// <summary>
        /// Identify the Software module generation catalog.
        /// </summary>
        [Description("Software")]
        Software = 1 << 1 | 1 << 2,

        /// <summary>
        /// Identify the Accessories catalog.
        /// </summary>
        [Description("Accessories")]
        Accessories = 1 << 0 | 1 << 1 | 1 << 2
    }
}
