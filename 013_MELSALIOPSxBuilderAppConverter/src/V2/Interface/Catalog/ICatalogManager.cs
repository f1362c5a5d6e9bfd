using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog
{
    /*************************************************/

    public interface ICatalogManager
    {
        /// <summary>
        /// return an ICatalog if it to ICatalogManager catalog list.
        /// </summary>
        /// <typeparam name="CatalogType_"></typeparam>
        /// <returns></returns>
        CatalogType_ GetCatalog<CatalogType_>() where CatalogType_ : class, ICatalog;

        /// <summary>
        /// Return an ICatalog from its name
        /// </summary>
        ICatalog GetCatalog(String catalogName);

        /// <summary>
        /// Return all the available ICatalog of the family. Leave -familyName- equal to null to collect all catalogs
        /// </summary>
        /// <param name="familyName"></param>
        IEnumerable<ICatalog> GetCatalogs(string familyName = null);

        /// <summary>
        /// Return an array of string containing all catalog name in the CatalogManager
        /// </summary>
        /// <param name="familyName">Family name of the catalog</param>
        /// <returns></returns>
        string[] GetCatalogNames(string familyName = null);

        /// <summary>
        /// Return an IProduct from its reference.
        /// </summary>
        IProduct GetProductFromReference(String reference);

        /// <summary>
        /// Return an any IDynamicList from its reference. This should not used for products, since it needs to make the lookup in each and every object associated withint the catalog.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        IDynamicPropertyList GetObjectFromReference(String reference);

        /// <summary>
        /// Return an IEnumerable of all Products fitting to the reference
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        IEnumerable<IProduct> GetProductsFromReference(String reference);
    }

    /*************************************************/
}
