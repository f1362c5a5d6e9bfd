using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    // Defines the content of the Catalog Configuration
    /*************************************************/

    public interface ICatalogConfiguration : IDynamicPropertyList,ICatalogSettings
    {
        /// <summary>
        /// The catalog version
        /// </summary>
        String Version { get; set; }

        /// <summary>
        /// The catalog comment
        /// </summary>
        String Comment { get; set; }
    }

    /*************************************************/
}
