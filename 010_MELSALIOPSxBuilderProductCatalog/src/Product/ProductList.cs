/*
 * Builds a product list on first read by running the text query in ListAvailableQuery against the
 * catalog named "PACCatalog", then keeps that list for every later read.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    #region using

    using System.Collections.Generic;

    using MELSALIO.Common.Interface.Catalog;
    using MELSALIO.Common.Interface.Product;
    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;

    #endregion

    public class ProductList : IProductList
    {
        private string _query;
        
        private List<IProduct> _products;
        
        /// <summary>
        /// Setting a new query after AvailableList has been read has no effect, because the cached
        /// _products is never reset.
        /// </summary>
        public string ListAvailableQuery
        {
            get
            {
                return _query;
            }
            set
            {
                _query = value;
            }
        }

        public IEnumerable<IProduct> AvailableList
        {
            get
            {
                if (_products == null)
                {
                    ICatalog catalog = CatalogManager.Instance.GetCatalog("PACCatalog");

                    if (catalog != null && ListAvailableQuery != null)
                    {
                        // The engine is asked for IAccessory results, which are then stored as
                        // IProduct entries.
                        _products = new List<IProduct>(GenericCatalog.Engine.Execute<IAccessory>(ListAvailableQuery, catalog));
                    }
                    else
                    {
                        // An empty list is also cached, so a query assigned later is never run.
                        _products = new List<IProduct>();
                    }

                }

                return _products;
            }
        }
    }
}
