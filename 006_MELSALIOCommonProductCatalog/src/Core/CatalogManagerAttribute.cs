/*
 * Marks a class so that CatalogManager discovers and instantiates it as a catalog manager
 * implementation.
 */
using System;
namespace MELSALIO.Common.ProductCatalog.Core
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class CatalogManagerAttribute : Attribute
	{
		public CatalogManagerAttribute()
		{
		}
	}
}
