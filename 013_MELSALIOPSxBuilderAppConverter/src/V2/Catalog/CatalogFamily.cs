using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
	/// <summary>
	/// Names of catalog folders beneath the application's catalog path; PAC_SELECTION is a
	/// subfolder of PAC_EDITION.
	/// </summary>
	public static class CatalogFamily
	{
		public const string ALL = "";

		public const string DEVICE = "Device";
		public const string PAC_SELECTION = @"PACCatalog\Selection";
		public const string PAC_EDITION = "PACCatalog";
		public const string NETWORK = "Network";
		public const string SOFTWARE = "Software";
		public const string ACCESSORY = "PACAccessories";

		public static string GetPath(string family)
		{
			// Null or whitespace is replaced by ALL because Path.Combine throws on a null
			// argument.
			if (string.IsNullOrWhiteSpace(family))
				family = ALL;
			return Path.Combine(ApplicationContext.Environment.CatalogPath, family);
		}
	}
}
