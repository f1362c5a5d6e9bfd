/*
 * Picks and creates the loader for a catalog name. The constructor gathers every class carrying
 * CatalogLoaderAttribute. GetLoader resolves the catalog file under the environment's resources
 * path, matches its extension to exactly one decorated class, instantiates that class and gives it
 * the resolved path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Loader
{
    public class CatalogLoaderFactory
    {
        #region Data members

        private Dictionary<Type, CatalogLoaderAttribute> _loaderAttributes;
        private Interface.Application.IEnvironment _env = ApplicationContext.Environment;

        #endregion

        #region Constructors

        public CatalogLoaderFactory()
        {
            // Initialize List
            _loaderAttributes = TypeHelper.GetDecoratedClasses<CatalogLoaderAttribute>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Entry point to find file
        /// </summary>
        public Interface.Catalog.ICatalogLoader GetLoader(String catalogName)
        {
            Debug.Assert(!String.IsNullOrEmpty(catalogName));

            String filePath;

            // Find catalog file
            filePath = CatalogFilePathResolver.Instance.GetFilePath(catalogName, _env.ResourcesPath);

            // Determine file extension /!\ With dot
            String fileExtension = System.IO.Path.GetExtension(filePath);
            // Drops the leading dot and lowercases, so "Shop.XLSX" becomes "xlsx"; suffix matching
            // is case-sensitive, so attribute suffixes must be lowercase to match.
            if (!String.IsNullOrEmpty(fileExtension))
                fileExtension = fileExtension.Substring(1).ToLower();

            // Get possible loader list
            var pairs = _loaderAttributes.Where(p => p.Value.FileSuffixes.Contains(fileExtension));

            // Check if FileSuffix has been found
            if (pairs.Count() == 0)
                throw new NotSupportedException(String.Format("The extension \"{0}\" is not valid for a catalog file name", fileExtension));

            // Check ambiguous FileSuffix
            if (pairs.Count() > 1)
                throw new NotSupportedException("Ambiguous decoration on catalog loaders");

            // Exactly one pair remains here, since zero or several matches threw above.
            var pair = pairs.FirstOrDefault();

            // Invoke instance
            CatalogFileLoader loader;
            // Any failure, including a matched type that is not a CatalogFileLoader failing the
            // cast, yields null rather than an exception.
            try
            {
                loader = (CatalogFileLoader)Activator.CreateInstance(pair.Key);
            }
            catch
            {
                return null;
            }
            // Set file path (can be used or not by the inherited class)
            loader.SetFilePath(filePath);

            // The returned loader has not loaded anything yet; callers must call Load before
            // reading Catalog.
            return loader;
        }
        #endregion
    }
}
