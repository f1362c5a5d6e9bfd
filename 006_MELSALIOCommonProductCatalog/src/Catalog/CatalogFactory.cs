/*
 * Builds catalog instances from a type name: the name is resolved through TypeHelper.TryFindType,
 * checked to implement ICatalog and instantiated with Activator; the single factory is created on
 * first access to Instance.
 */
using System;
using System.Linq;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Utilities;
namespace MELSALIO.Common.ProductCatalog.Catalog
{
	public sealed class CatalogFactory
	{
		private static CatalogFactory __instance;
		public static CatalogFactory Instance
		{
			get
			{
				return CatalogFactory.__instance ?? (CatalogFactory.__instance = new CatalogFactory());
			}
		}
		private CatalogFactory()
		{
		}
		/// <summary>
		/// Returns null when no type matches the name, and throws when the matched type does not
		/// implement ICatalog.
		/// </summary>
		public ICatalog Build(string catalogName)
		{
			ICatalog result = null;
			Type type;
			if (TypeHelper.TryFindType(catalogName, out type))
			{
				if (!type.GetInterfaces().Contains(typeof(ICatalog)))
				{
					throw new Exception(string.Format("The class named [{0}] must implements [ICatalog] to be built from [CatalogFactory].", catalogName));
				}
				result = (ICatalog)Activator.CreateInstance(type);
			}
			return result;
		}
	}
}
