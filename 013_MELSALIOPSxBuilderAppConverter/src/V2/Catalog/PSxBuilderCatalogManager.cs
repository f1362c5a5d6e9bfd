/*
 * Loads product catalogs on demand and answers product lookups across them. GetCatalog(string)
 * asks CatalogLoaderFactory for a loader and caches each loaded catalog by name under a lock. It
 * also records the names that fail, so each failure is logged once. GetCatalogNames derives
 * catalog names from the file paths that CatalogFilePathResolver reports, and GetCatalogs loads
 * each of those names. The reference lookups first run CheckCatalogs, which on its first call
 * loads every discovered catalog, and then search the cached catalogs in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Loader;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
    [CatalogManagerAttribute()]
    public sealed class PSxBuilderCatalogManager : ICatalogManager
    {
        #region Public constants

        public const string PAC_CATALOG_NAME = "PACCatalog";
        public const string ETHERNET_CATALOG_NAME = "Ethernet";
        public const string PAC_ACCESSORIES_CATALOG_NAME = "PACAccessories";
        public const string DRIVE_CATALOG_NAME = "Drive";
        public const string SOFTWARE_CATALOG_NAME = "Software";

        #endregion Public constants

        #region Attributes

        /// <summary>
        /// A shortcut to checking the validity of catalog's name with a Regex
        /// </summary>
        public static readonly Regex VALID_CATALOG_NAME_REGEX = new Regex(@"[a-z0-9]+([a-z0-9]|([-_.][a-z0-9]+))*");

        /// <summary>
        /// A shortcut object to the Catalog Loader Factory needed to create catalog instances
        /// </summary>
        /// <seealso cref="CatalogLoaderFactory"/>
        private CatalogLoaderFactory _loaderFactory = null;

        /// <summary>
        /// A list of already loaded catalog, so each catalog instance is loaded only once
        /// </summary>
        private Dictionary<string, ICatalog> _loadedCatalogs = new Dictionary<string, ICatalog>();

        /// <summary>
        /// Names whose load failed; a name stays here after its first failure so the error is
        /// logged once, but the catalog is not cached, so later calls still try to load it again.
        /// </summary>
        private List<string> _missingCatalogs = new List<string>();

        /// <summary>
        /// Set at the end of the first CheckCatalogs pass, even if some catalogs failed, so the
        /// full scan runs only once per manager.
        /// </summary>
        private bool _allCatalogLoaded = false;

        #endregion Attributes

        #region Constructor

        public PSxBuilderCatalogManager()
        {
            this._loaderFactory = new CatalogLoaderFactory();
        }

        #endregion Constructor


        #region Public Methods

        public CatalogType_ GetCatalog<CatalogType_>()
         where CatalogType_ : class,ICatalog
        {
            // The catalog name is the generic type's simple name; a null from a failed load casts
            // to null, but a cached catalog of another type throws InvalidCastException.
            return (CatalogType_)this.GetCatalog(typeof(CatalogType_).Name);
        }

        public ICatalog GetCatalog(string catalogName)
        {
            ICatalog catalogInstance = null;

            // The lock covers lookup, loading, caching and Initialize together, so two threads
            // asking for the same name load it only once.
            lock (this._loadedCatalogs)
            {
                if (this._loadedCatalogs.TryGetValue(catalogName, out catalogInstance) == false)
                {
                    ICatalogLoader loader = null;
                    Boolean result = true;

                    try
                    {
                        loader = this._loaderFactory.GetLoader(catalogName);
                    }
                    catch
                    {
                        // Any exception from the factory is swallowed and treated like a missing
                        // loader.
                        result = false;
                    }
                    // Short-circuit order matters: Load runs only when the factory returned a
                    // loader without throwing.
                    if (loader == null || result == false || loader.Load() == false)
                    {
                        if (!this._missingCatalogs.Contains(catalogName))
                        {
                            ApplicationContext.Logger.Error(string.Format("Could not load catalog {0}", catalogName));
                            this._missingCatalogs.Add(catalogName);
                        }

                        // Failed to load the catalog
                        return null;
                    }

                    catalogInstance = loader.Catalog;
                    // The catalog is cached before Initialize runs, so it stays registered even if
                    // Initialize throws.
                    this._loadedCatalogs.Add(catalogName, catalogInstance);
                    catalogInstance.Initialize();
                }
            }

            // Return the instance
            return catalogInstance;
        }

        public IEnumerable<ICatalog> GetCatalogs(string familyName = "")
        {
            // Catalogs that fail to load appear as null entries, and ToList forces every load at
            // once instead of on enumeration.
            return this.GetCatalogNames(familyName).Select(element => this.GetCatalog(element)).ToList<ICatalog>();
        }

        public string[] GetCatalogNames(string familyName = "")
        {
            IEnumerable<string> pathList = CatalogFilePathResolver.Instance.GetCatalogPathsFromType(familyName);

            // Example: a path ending in Drive_v2.xml gives the file name Drive_v2.xml, which is
            // cut at its first dot to Drive_v2 and then at its first underscore to Drive; Distinct
            // merges files that share that prefix.
            return pathList.Select(path => new FileInfo(path)).Select(fileInfo => fileInfo.Name.Substring(0, fileInfo.Name.IndexOf('.'))).Select(name => { return name.Contains('_') ? name.Substring(0, name.IndexOf('_')) : name; }).Distinct<string>().ToArray<string>();
        }

        public static bool IsValidCatalogName(string value)
        {
            // The pattern is anchored here, so the whole value must match it.
            return Regex.IsMatch(value, "\\A(?:" + VALID_CATALOG_NAME_REGEX + ")\\z", RegexOptions.IgnoreCase);
        }

        #endregion Public Methods

        #region Private Methods

        private void CheckCatalogs()
        {
            if (!this._allCatalogLoaded)
            {
                // Uses the default empty family name, so it loads every name the resolver returns
                // for that value.
                foreach (string catalogName in this.GetCatalogNames())
                {
                    this.GetCatalog(catalogName);
                }

                this._allCatalogLoaded = true;
            }
        }

        #endregion Private Methods

        public IProduct GetProductFromReference(string reference)
        {
            this.CheckCatalogs();

            // Searches the cached catalogs in dictionary order and returns the first match;
            // catalogs that failed to load are absent and never searched.
            foreach (ICatalog catalog in this._loadedCatalogs.Values)
            {
                // Asks for the concrete Product.Product type, unlike GetProductsFromReference,
                // which asks for IProduct.
                Product.Product p = catalog.GetProductFromReference<Product.Product>(reference);

                if (p != null)
                {
                    return p;
                }
            }

            return null;
        }

        public IDynamicPropertyList GetObjectFromReference(string reference)
        {
            this.CheckCatalogs();

            foreach (ICatalog catalog in this._loadedCatalogs.Values)
            {
                // Same first-match search as GetProductFromReference, but returns the catalog's
                // dynamic property object instead of a product.
                IDynamicPropertyList prod = catalog.GetObjectFromReference(reference);

                if (prod != null)
                {
                    return prod;
                }
            }

            return null;
        }

        public IEnumerable<IProduct> GetProductsFromReference(string reference)
        {
            this.CheckCatalogs();
            // Collects at most one match per catalog, so the list can be empty or can hold several
            // products when more than one catalog knows the reference.
            List<IProduct> prods = new List<IProduct>();

            foreach (ICatalog catalog in this._loadedCatalogs.Values)
            {
                IProduct p = catalog.GetProductFromReference<IProduct>(reference);

                if (p != null)
                {
                    prods.Add(p);
                }
            }

            return prods;
        }
    }
}
