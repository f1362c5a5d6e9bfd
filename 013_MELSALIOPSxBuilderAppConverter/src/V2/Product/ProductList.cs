/*
 * Supplies the product list for a dialog box: a query string is stored, and the first read of
 * AvailableList runs it against the catalog named "PACCatalog" through Engine.Execute typed as
 * IAccessory, then caches the result.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using static MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation.GenericCatalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    /// <summary>
    /// Params pass for product list dialog box
    /// </summary>
    public class ProductList : IProductList
    {
        #region Private fields

        private string _query = null;
        private List<IProduct> _products = null;

        #endregion

        #region IProductList Properties

        /// <summary>
        /// Query for allowed product
        /// Used by Dialog to create the productlist UI
        /// </summary>
        public string ListAvailableQuery { get => _query; set => _query = value; }

        /// <summary>
        /// Liste of products available
        /// </summary>
        public IEnumerable<IProduct> AvailableList
        {
            get
            {
                // _products stays null until the first read, so the catalog is queried at most
                // once per instance, and changing the query later does not refresh the cached
                // list.
                if(_products == null)
                {
                    var catalog = CatalogManager.Instance.GetCatalog("PACCatalog");

                    // A missing catalog or an unset query gives an empty list instead of null, and
                    // that empty list is cached like any other result.
                    if(catalog == null || ListAvailableQuery == null)
                        _products = new List<IProduct>();
                    else
                        _products = new List<IProduct>(Engine.Execute<IAccessory>(ListAvailableQuery, catalog, null, true));
                }

                return _products;
            }
        }
        #endregion
    }
}
