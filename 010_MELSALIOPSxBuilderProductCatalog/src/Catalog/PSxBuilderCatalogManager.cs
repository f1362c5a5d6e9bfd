/*
 * Loads product catalogs by name on demand, caches them, and searches the loaded catalogs for
 * products by reference. GetCatalog asks a loader factory for a loader, runs Load, caches the
 * catalog and then initializes it; a failure returns null and is logged once per name. Catalog
 * names come from the file paths that CatalogFilePathResolver returns. Reference lookups first
 * call CheckCatalogs, which on its first run tries to load every known name, and then scan the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Loader;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog
{
    [CatalogManager]
    public sealed class PSxBuilderCatalogManager : ICatalogManager
    {
        /// <summary>
        /// Name of the PAC catalog.
        /// </summary>
        public const string PAC_CATALOG_NAME = "PACCatalog";

        public const string ETHERNET_CATALOG_NAME = "Ethernet";

        public const string PAC_ACCESSORIES_CATALOG_NAME = "PACAccessories";

        public const string DRIVE_CATALOG_NAME = "Drive";

        public const string SOFTWARE_CATALOG_NAME = "Software";

        private readonly CatalogLoaderFactory _loaderFactory = new CatalogLoaderFactory();

        private readonly Dictionary<string, ICatalog> _loadedCatalogs = new Dictionary<string, ICatalog>();

        /// <summary>
        /// Holds names whose load failed. It only stops repeated error logs: a failed name is still
        /// tried again on every request.
        /// </summary>
        private readonly List<string> _missingCatalogs = new List<string>();

        /// <summary>
        /// Set once CheckCatalogs has tried every name and never reset, so catalog files that
        /// appear later reach reference lookups only if they are first requested by name.
        /// </summary>
        private bool _allCatalogLoaded = false;

        /// <summary>
        /// Gets the catalog.
        /// </summary>
        /// <typeparam name="TCatalogType">The type of the catalog type.</typeparam>
        /// <returns></returns>
        public TCatalogType GetCatalog<TCatalogType>() where TCatalogType : class, ICatalog
        {
            // The type's simple name is used as the catalog name, so it must equal the name
            // derived from the file; a failed load casts null to null.
            return (TCatalogType) GetCatalog(typeof(TCatalogType).Name);
        }

        /// <summary>
        /// Gets the catalog with the given name.
        /// </summary>
        public ICatalog GetCatalog(string catalogName)
        {
            // The cache check, the load and the insert all run under one lock, so each name is
            // loaded at most once.
            lock(_loadedCatalogs)
            {
                ICatalog catalog;
                if (_loadedCatalogs.TryGetValue(catalogName, out catalog))
                {
                    return catalog;
                }
                var loaderCreated = true;
                ICatalogLoader loader = null;
                // An exception from the factory is handled the same way as a null loader.
                try
                {
                    loader = _loaderFactory.GetLoader(catalogName);

                }
                catch
                {
                    loaderCreated = false;
                }
                
                // Short-circuiting means Load runs only when a loader was created.
                if (loader == null || loaderCreated == false || loader.Load() == false)
                {
                    if (!_missingCatalogs.Contains(catalogName))
                    {
                        ApplicationContext.Logger.Error(string.Format("Could not load catalog {0}", catalogName));
                        _missingCatalogs.Add(catalogName);
                    }
                    return null;
                }

                catalog = loader.Catalog;
                // The catalog is cached before Initialize, so a reentrant request for this name on
                // the same thread gets this instance.
                _loadedCatalogs.Add(catalogName, catalog);
                catalog.Initialize();
                return catalog;
            }
        }

        /// <summary>
        /// Gets the catalogs.
        /// </summary>
        /// <param name="familyName">Name of the family.</param>
        /// <returns></returns>
        public IEnumerable<ICatalog> GetCatalogs(string familyName = "")
        {
            if (familyName == null) familyName = "";
            // A name whose load fails adds a null entry to the result.
            return GetCatalogNames(familyName).Select(GetCatalog).ToList();
        }

        /// <summary>
        /// Gets the names of the catalogs.
        /// </summary>
        /// <param name="familyName">Name of the family.</param>
        /// <returns></returns>
        public string[] GetCatalogNames(string familyName = "")
        {
            if (familyName == null) familyName = "";
            var resolver = CatalogFilePathResolver.Instance;
            var paths = resolver.GetCatalogPathsFromType(familyName);;
            // A file named "Drive_v2.xml" is cut at the first '.' to give "Drive_v2" and then at
            // the first '_' to give "Drive"; Distinct merges it with "Drive.xml".
            return paths.Select(path => new FileInfo(path))
                .Select(fileInfo => fileInfo.Name.Substring(0, (fileInfo.Name.IndexOf('.'))))
                .Select(name => name.Contains('_') ? name.Substring(0, (name.IndexOf('_'))) : name).Distinct().ToArray();
        }

        /// <summary>
        /// Checks the catalog name against the valid catalog name pattern.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool IsValidCatalogName(string value)
        {
            // Converting the Regex to a string supplies its pattern, and \A and \z force a
            // whole-string match. IgnoreCase lets capitals through, so "PAC-Catalog" passes, while
            // "-Drive" and "a__b" fail.
            return Regex.IsMatch(value, "\\A(?:" + VALID_CATALOG_NAME_REGEX + ")\\z", RegexOptions.IgnoreCase);
        }

        private void CheckCatalogs()
        {
            if (_allCatalogLoaded)
            {
                return;
            }
            foreach (var catalogName in GetCatalogNames(""))
            {
                GetCatalog(catalogName);
            }
            _allCatalogLoaded = true;
        }

        public IProduct GetProductFromReference(string reference)
        {
            CheckCatalogs();
            foreach (var catalog in _loadedCatalogs.Values)
            {
                // Returns the first match found in the dictionary's enumeration order, or null if
                // no catalog has one.
                Product.Product product = catalog.GetProductFromReference<Product.Product>(reference);
                if(product != null)
                {
                    return product;
                }
            }
            return null;
        }

        public IDynamicPropertyList GetObjectFromReference(string reference)
        {
            CheckCatalogs();
            foreach (var catalog in _loadedCatalogs.Values)
            {
                // Passes null as the second argument unchanged; the first non-null result wins.
                IDynamicPropertyList product = catalog.GetObjectFromReference(reference, null);
                if (product != null)
                {
                    return product;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets all the products with the given reference from all the catalogs
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        public IEnumerable<IProduct> GetProductsFromReference(string reference)
        {
            CheckCatalogs();

            // Takes at most one product from each catalog, so a reference present in several
            // catalogs gives several entries.
            List<IProduct> list = new List<IProduct>();

            foreach (var catalog in _loadedCatalogs.Values)
            {
                IProduct product = catalog.GetProductFromReference<IProduct>(reference);
                if (product != null)
                {
                    list.Add(product);
                }
            }

            return list;
        }

        /// <summary>
        /// Only its pattern text is used, read by IsValidCatalogName.
        /// </summary>
        public static readonly Regex VALID_CATALOG_NAME_REGEX = new Regex("[a-z0-9]+([a-z0-9]|([-_.][a-z0-9]+))*");
    }
}
