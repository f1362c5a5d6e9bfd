/*
 * Gives access to several catalogs, by type, by name or by family, and looks up products and
 * objects by reference across them.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.Interface.Catalog
{
    public interface ICatalogManager
    {
        TCatalogType GetCatalog<TCatalogType>() where TCatalogType : class, ICatalog;

        ICatalog GetCatalog(string catalogName);

        IEnumerable<ICatalog> GetCatalogs(string familyName = null);

        string[] GetCatalogNames(string familyName = null);

        IProduct GetProductFromReference(string reference);

        IDynamicPropertyList GetObjectFromReference(string reference);

        /// <summary>
        /// Unlike GetProductFromReference, this returns an enumerable, so one reference can yield
        /// several products.
        /// </summary>
        IEnumerable<IProduct> GetProductsFromReference(string reference);
    }
}
