using System;
using System.Linq;

using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Factory
{
  /// <summary>
  /// Factory of generic <see cref="ICatalog"/>.
  /// </summary>
  public sealed class CatalogFactory
  {
    private static CatalogFactory __instance;
    public static CatalogFactory Instance
    {
      get
      {
        if (__instance == null)
          __instance = new CatalogFactory();
        return __instance;
      }
    }

    private CatalogFactory()
    {
    }

    /// <summary>
    /// Build a new instance of custom <see cref="ICatalog"/> if supported.
    /// </summary>
    /// <param name="catalogName">Customer catalog name</param>
    /// <returns>Returns specilized <see cref="ICatalog"/></returns>
    public ICatalog Build(string catalogName)
    {
      ICatalog resultObject = null;

      Type targetType = null;

      // Returns null when no type matches the name; only a found type that does not implement
      // ICatalog throws.
      if (TypeHelper.TryFindType(catalogName, out targetType))
      {
        // Check required interfaces.
        if (!targetType.GetInterfaces().Contains(typeof(ICatalog)))
          throw new Exception(string.Format("The class named [{0}] must implements [ICatalog] to be built from [CatalogFactory].", catalogName));

        // Needs a public parameterless constructor on the found type, or creation fails.
        resultObject = (ICatalog)Activator.CreateInstance(targetType);
      }

      return resultObject;
    }
  }
}
