/*
 * Combines several catalog manager implementations behind one shared ICatalogManager facade. On
 * first access to Instance, the constructor discovers classes marked with CatalogManagerAttribute
 * and instantiates each one. Construction fails if no such class exists, if one does not implement
 * the interface, or if one cannot be built. Single-result lookups return the first non-null answer
 * from the managers, while list lookups merge the results of all managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
    /// <summary>
    /// Inherited = false means classes derived from a marked manager do not carry the mark
    /// themselves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class CatalogManagerAttribute : Attribute
    {
        public CatalogManagerAttribute() { }
    }

    public sealed class CatalogManager : ICatalogManager
    {
        private static CatalogManager __instance = null;
        /// <summary>
        /// Keyed by the concrete discovered type, so there is one instance per type, and a lookup
        /// by interface or base type finds nothing.
        /// </summary>
        private readonly Dictionary<Type, ICatalogManager> _implementations = new Dictionary<Type, ICatalogManager>();
        private ICatalogManager _defaultImplementation = null;
        private List<ICatalog> _catalogs = new List<ICatalog>();
        private List<string> _catalogNames = new List<string>();

        private CatalogManager()
        {
            //Retrieve all catalog manager classes
            var decoratedClassList = TypeHelper.GetDecoratedClasses<CatalogManagerAttribute>();

            if (decoratedClassList.Count == 0) throw new InvalidOperationException("No catalog manager implementation found");

            //Associate the catalogs to their respective implementation
            foreach (var catalogManagerPair in decoratedClassList)
            {
                // A decorated class that lacks ICatalogManager aborts construction of the whole
                // manager rather than being skipped.
                if (!catalogManagerPair.Key.GetInterfaces().Contains(typeof(ICatalogManager)))
                    throw new InvalidOperationException(string.Format("The type [{0}] must inherits from [ICatalogManager] to be a valid catalog manager.", catalogManagerPair.Key.Name));

                try
                {
                    // The true argument allows non-public parameterless constructors, so
                    // implementations can hide their constructors as this class does. Any
                    // exception in this block, including one from the constructor or from a
                    // duplicate key, becomes an InvalidOperationException naming the type.
                    ICatalogManager catalogManager = (ICatalogManager)Activator.CreateInstance(catalogManagerPair.Key, true);
                    _implementations.Add(catalogManagerPair.Key, catalogManager);
                }
                catch
                { throw new InvalidOperationException(string.Format("Unable to instantiate the catalog manager [{0}].", catalogManagerPair.Key.Name)); }
            }

            //TheManager assumes that the first added is the one the user wants to use
            _defaultImplementation = _implementations.Values.First();
        }

        public static CatalogManager Instance
        {
            get
            {
                // Discovery runs on first access. If construction throws, the field stays null and
                // the next access retries.
                return __instance ?? (__instance = new CatalogManager());
            }
        }

        public TCatalogType GetCatalog<TCatalogType>() where TCatalogType : class, ICatalog
        {
            // Select is lazy, so managers after the first one that returns a non-null catalog are
            // never queried; null means no manager supplied one.
            return _implementations.Values.Select(manager => manager.GetCatalog<TCatalogType>()).FirstOrDefault(foundCatalog => foundCatalog != null);
        }

        public ICatalog GetCatalog(string catalogName)
        {
            return _implementations.Values.Select(manager => manager.GetCatalog(catalogName)).FirstOrDefault(foundCatalog => foundCatalog != null);
        }

        public IEnumerable<ICatalog> GetCatalogs(string familyName = null)
        {
            List<ICatalog> catalogs = new List<ICatalog>();
            foreach (ICatalogManager manager in _implementations.Values) catalogs.AddRange(manager.GetCatalogs(familyName));
            // Distinct uses the catalogs' default equality, so the same object returned by two
            // managers appears once.
            return catalogs.Distinct().ToList();
        }

        public string[] GetCatalogNames(string familyName = null)
        {
            IEnumerable<ICatalog> catalogs = GetCatalogs(familyName);
            List<string> catalogNames = new List<string>();
            foreach (ICatalog catalog in catalogs) catalogNames.Add(catalog.Name);
            // Names are deduplicated on their own, so different catalogs sharing a name yield one
            // entry.
            return catalogNames.Distinct().ToArray();
        }

        public TManagerType GetManagerImplementation<TManagerType>() where TManagerType : class, ICatalogManager
        {
            ICatalogManager foundManager;
            // The key is the exact requested type, e.g. asking for ICatalogManager itself throws
            // even though registered instances implement it.
            if (!_implementations.TryGetValue(typeof(TManagerType), out foundManager)) throw new InvalidOperationException(string.Format("The requested catalog manager [{0}] does not exist", typeof(TManagerType).Name));

            return (TManagerType)foundManager;
        }

        public static TManagerType GetManager<TManagerType>() where TManagerType : class, ICatalogManager
        {
            return Instance.GetManagerImplementation<TManagerType>();
        }

        public IProduct GetProductFromReference(string reference)
        {
            return _implementations
                            .Select(manager => manager.Value.GetProductFromReference(reference))
                            .FirstOrDefault(product => product != null);
        }

        public IDynamicPropertyList GetObjectFromReference(string reference)
        {
            return _implementations
                            .Select(manager => manager.Value.GetObjectFromReference(reference))
                            .FirstOrDefault(result => result != null);
        }

        public IEnumerable<IProduct> GetProductsFromReference(string reference)
        {
            List<IProduct> products = new List<IProduct>();
            foreach (var manager in _implementations)
            {
                // Unlike GetCatalogs, these results are concatenated without deduplication, so a
                // product returned by several managers appears once per manager.
                products.AddRange(manager.Value.GetProductsFromReference(reference));
            }
            return products;
        }
    }
}
