/*
 * Gathers every catalog manager implementation found at startup behind one ICatalogManager facade.
 * The private constructor runs once, on first access to Instance. It finds classes marked with
 * CatalogManagerAttribute, checks that each implements ICatalogManager, and stores an instance of
 * each in _implementations, keyed by its exact type. Lookups for one catalog or product ask each
 * implementation in turn and return the first non-null answer. List lookups concatenate the
 * results of every implementation.
 */
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Core;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace MELSALIO.Common.ProductCatalog.Catalog
{
	public sealed class CatalogManager : ICatalogManager
	{
		private static CatalogManager __instance;
		private readonly Dictionary<Type, ICatalogManager> _implementations = new Dictionary<Type, ICatalogManager>();
		private ICatalogManager _defaultImplementation;
		private List<ICatalog> _catalogs = new List<ICatalog>();
		private List<string> _catalogNames = new List<string>();
		public static CatalogManager Instance
		{
			get
			{
				return CatalogManager.__instance ?? (CatalogManager.__instance = new CatalogManager());
			}
		}
		private CatalogManager()
		{
			// Discovery failure is fatal: no decorated class, a class without ICatalogManager, or
			// a constructor that throws all end in InvalidOperationException, so Instance cannot
			// be obtained.
			Dictionary<Type, CatalogManagerAttribute> decoratedClasses = TypeHelper.GetDecoratedClasses<CatalogManagerAttribute>();
			if (decoratedClasses.Count == 0)
			{
				throw new InvalidOperationException("No catalog manager implementation found");
			}
			foreach (KeyValuePair<Type, CatalogManagerAttribute> current in decoratedClasses)
			{
				if (!current.Key.GetInterfaces().Contains(typeof(ICatalogManager)))
				{
					throw new InvalidOperationException(string.Format("The type [{0}] must inherits from [ICatalogManager] to be a valid catalog manager.", current.Key.Name));
				}
				try
				{
					// The true argument lets Activator use a non-public parameterless constructor,
					// so implementations can keep their constructors private.
					ICatalogManager catalogManager = (ICatalogManager)Activator.CreateInstance(current.Key, true);
					this._implementations.Add(current.Key, catalogManager);
				}
				catch
				{
					throw new InvalidOperationException(string.Format("Unable to instantiate the catalog manager [{0}].", current.Key.Name));
				}
			}
			this._defaultImplementation = this._implementations.Values.First<ICatalogManager>();
		}
		public TCatalogType GetCatalog<TCatalogType>() where TCatalogType : class, ICatalog
		{
			// The query is lazy, so FirstOrDefault stops at the first implementation returning a
			// non-null catalog and later ones are not asked; returns null when none finds it.
			return (from manager in this._implementations.Values
			select manager.GetCatalog<TCatalogType>()).FirstOrDefault((TCatalogType foundCatalog) => foundCatalog != null);
		}
		public ICatalog GetCatalog(string catalogName)
		{
			return (from manager in this._implementations.Values
			select manager.GetCatalog(catalogName)).FirstOrDefault((ICatalog foundCatalog) => foundCatalog != null);
		}

		public IEnumerable<ICatalog> GetCatalogs(string familyName = null)
		{
			List<ICatalog> list = new List<ICatalog>();
			foreach (ICatalogManager current in this._implementations.Values)
			{
				list.AddRange(current.GetCatalogs(familyName));
			}
			// Distinct uses ICatalog's default equality, dropping a catalog object returned by
			// more than one implementation.
			list = list.Distinct<ICatalog>().ToList<ICatalog>();
			return list;
		}
		public string[] GetCatalogNames(string familyName = null)
		{
			IEnumerable<ICatalog> catalogs = this.GetCatalogs(familyName);
			// Names are deduplicated separately, so two distinct catalogs sharing a name yield
			// that name once.
			List<string> list = catalogs.Select((ICatalog catalog) => catalog.Name).ToList<string>();
			list = list.Distinct<string>().ToList<string>();
			return list.ToArray();
		}
		public TManagerType GetManagerImplementation<TManagerType>() where TManagerType : class, ICatalogManager
		{
			ICatalogManager manager;
			// The key is the concrete registered type, so asking for an interface or base type
			// throws rather than matching.
			if (!this._implementations.TryGetValue(typeof(TManagerType), out manager))
			{
				throw new InvalidOperationException(string.Format("The requested catalog manager [{0}] does not exist", typeof(TManagerType).Name));
			}
			return (TManagerType)manager;
		}
		public static TManagerType GetManager<TManagerType>() where TManagerType : class, ICatalogManager
		{
			return CatalogManager.Instance.GetManagerImplementation<TManagerType>();
		}
		public IProduct GetProductFromReference(string reference)
		{
			return (from manager in this._implementations
			select manager.Value.GetProductFromReference(reference)).FirstOrDefault((IProduct product) => product != null);
		}
		public IDynamicPropertyList GetObjectFromReference(string reference)
		{
			return (from manager in this._implementations
			select manager.Value.GetObjectFromReference(reference)).FirstOrDefault((IDynamicPropertyList result) => result != null);
		}
		public IEnumerable<IProduct> GetProductsFromReference(string reference)
		{
			List<IProduct> list = new List<IProduct>();
			foreach (KeyValuePair<Type, ICatalogManager> current in this._implementations)
			{
				// Unlike the single-product lookup, results from all implementations are
				// concatenated without removing duplicates.
				list.AddRange(current.Value.GetProductsFromReference(reference));
			}
			return list;
		}
	}
}
