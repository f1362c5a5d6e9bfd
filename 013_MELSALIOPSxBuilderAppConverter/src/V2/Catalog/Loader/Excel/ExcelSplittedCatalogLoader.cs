/*
 * Loads a catalog split across four workbooks; the factory chooses it for catalog paths without an
 * extension. Load derives the name from the path with trailing underscores trimmed, asks
 * CatalogFactory for a catalog or falls back to RootCatalog, and requires the result to be a
 * RootCatalog. Each part is then read by its own ExcelCatalogLoader from the path with the part
 * name and .xlsx appended.
 */
using System;
using System.IO;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Factory;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using ProgressChangedEventArgs = System.ComponentModel.ProgressChangedEventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Loader.Excel
{
    // Note: no suffix!
    [CatalogLoader()]
    public class ExcelSplittedCatalogLoader : CatalogFileLoader
    {
        #region Constants

        public static readonly string[] CATALOG_PARTS = { CONFIGURATION_PART, SELECTION_PART, EDITION_PART, GENERATION_PART };
        public const string CONFIGURATION_PART = "Configuration";
        public const string SELECTION_PART = "Selection";
        public const string EDITION_PART = "Edition";
        public const string GENERATION_PART = "Generation";

        #endregion

        #region Data members

        private String _catalogName;

        #endregion

        #region Methods

        /// <summary>
        /// A missing part file only logs a warning and a failed load logs an error; both return
        /// null, leaving that part of the root catalog empty.
        /// </summary>
        private ICatalog LoadNestedCatalog(String filePath)
        {
            if (!File.Exists(filePath))
            {
                ApplicationContext.Logger.Warning("Catalog '{0}' can be incomplete because '{1}' has not been found", _catalogName, Path.GetFileName(filePath));
                return null;
            }

            var loader = new ExcelCatalogLoader();
            loader.SetFilePath(filePath);
            if (!loader.Load())
            {
                ApplicationContext.Logger.Error("Error while loading catalog part '{0}'", Path.GetFileName(filePath));
                return null;
            }
            return loader.Catalog;
        }

        public override bool Load()
        {
            // Get catalog name
            _catalogName = Path.GetFileName(FilePath).TrimEnd('_');

            // Create instance (if possible)
            Catalog = CatalogFactory.Instance.Build(_catalogName);

            // Default to root
            if(Catalog == null)
            {
                Catalog = new RootCatalog();
            }

            // Set name
            Catalog.Name = _catalogName;
            var splittedCatalog = Catalog as RootCatalog;

            if (splittedCatalog == null)
                throw new Exception(String.Format("The catalog [{0}] must inherit [SplittedCatalog] to be loaded from [ExcelSplittedCatalogLoader].", _catalogName));

            // Load individual part
            splittedCatalog.Configuration = LoadNestedCatalog(FilePath + CONFIGURATION_PART + "." + DEFAULT_EXTENSION);
            splittedCatalog.Selection = LoadNestedCatalog(FilePath + SELECTION_PART + "." + DEFAULT_EXTENSION);
            splittedCatalog.Edition = LoadNestedCatalog(FilePath + EDITION_PART + "." + DEFAULT_EXTENSION);
            splittedCatalog.Generation = LoadNestedCatalog(FilePath + GENERATION_PART + "." + DEFAULT_EXTENSION);

            // Returns true even if parts are missing or failed to load, so a caller learns of them
            // only through the logged messages.
            return true;
        }
        #endregion
    }
}
