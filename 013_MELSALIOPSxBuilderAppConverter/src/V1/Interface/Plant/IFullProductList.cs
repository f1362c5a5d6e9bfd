/*
 * Exposes products mapped to int counts; a Dictionary allows each product key only once.
 */
using System.Diagnostics.CodeAnalysis;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    public interface IFullProductList
    {
        /// <summary>
        /// Get-only, so callers change entries rather than replace the dictionary.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "ProductList property is retrieved by an XmlSerializer")]
        Dictionary<IProduct, int> FullProductList { get; }
    }
}
