using System;
using System.IO;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog
{
    /// <summary>
    /// Family of a RootCatalog 
    /// </summary>
	public static class CatalogFamily
	{
        /// <summary>
        /// Use to match all the catalogs
        /// </summary>
		public const string ALL = "";
        /// <summary>
        /// Define the Catalog family for the root catalogs (supporting PSx device selection)
        /// </summary>
		public const string DEVICE = "Device";
        /// <summary>
        /// Define the Catalog family for PAC root catalogs of type selection
        /// </summary>
		public const string PAC_SELECTION = "PACCatalog\\Selection";
        /// <summary>
        /// Define the Catalog family for all PAC root catalogs (Selection and Edition)
        /// </summary>
		public const string PAC_EDITION = "PACCatalog";
        /// <summary>
        /// Define the Catalog family for the catalogs "Networking"
        /// </summary>
		public const string NETWORK = "Network";
        /// <summary>
        /// Define the Catalog family for the catalogs "Software"
        /// </summary>
		public const string SOFTWARE = "Software";
        /// <summary>
        /// Define the Catalog family for the catalogs "Accessory"
        /// </summary>
		public const string ACCESSORY = "PACAccessories";

        /// <summary>
        /// Null, empty or whitespace families fall back to ALL, so the result is the catalog root
        /// itself; PAC_SELECTION resolves to a subfolder of PAC_EDITION.
        /// </summary>
        public static string GetPath(string family)
        {
           if (string.IsNullOrWhiteSpace(family))
              family = ALL;

           return Path.Combine(ApplicationContext.Environment.CatalogPath, family);
            
        }
	}

}
