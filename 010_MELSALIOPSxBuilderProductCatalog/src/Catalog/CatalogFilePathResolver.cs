/*
 * Finds catalog workbooks on disk through one shared, lazily created resolver. Searches run
 * recursively under a root directory. That root defaults to the Catalog folder inside the
 * environment's resources path, and it can be changed through DirectoryPath or passed per call.
 * GetFilePath maps a catalog name either to a single workbook or, for a split catalog, to the file
 * prefix its part workbooks share.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog
{
    public sealed class CatalogFilePathResolver
    {
        #region Attributes

        public const char CATALOG_NAME_SEPARATOR = '_';
        public const string DEFAULT_CATALOG_DIRECTORY = "Catalog";
        public const string DEFAULT_SEARCH_PATTERN = "*.xlsx";
        public const string ALL_FILE_SEARCH_PATTERN = "*.*";

        /// <summary>
        /// Must stay above DEFAULT_CATALOG_DIRECTORY_PATH, because static initializers run in
        /// textual order and that path is built from _env.
        /// </summary>
        private static IEnvironment _env = ApplicationContext.Environment;

        public static readonly string DEFAULT_ROOT_DIRECTORY_PATH = System.IO.Directory.GetCurrentDirectory();
        
        public static readonly string DEFAULT_CATALOG_DIRECTORY_PATH = Path.Combine(_env.ResourcesPath, DEFAULT_CATALOG_DIRECTORY);

        private static CatalogFilePathResolver __instance = null;
        private string _currentRootPath;
        #endregion

        #region Constructors

        CatalogFilePathResolver()/*private constructor*/
        {
            _currentRootPath = DEFAULT_CATALOG_DIRECTORY_PATH;
        }

        #endregion
        public string DirectoryPath
        {
            get { return _currentRootPath; }
            set { _currentRootPath = value;}
        }

        #region Public Methods

        /// <summary>
        /// Each .xlsx file under the root is tested in enumeration order, and the first hit wins. A
        /// case-insensitive match on the base name returns the full file path. A file name starting
        /// with the name plus '_' returns the path cut just after its last '_'. For example, name
        /// "Io" and file ...\Catalog\Io_Selection.xlsx yield ...\Catalog\Io_, a prefix with no
        /// extension. If nothing matches, InvalidOperationException is thrown.
        /// </summary>
        public string GetFilePath(string name, string rootDirectoryPath = null)
        {
            if (rootDirectoryPath == null) { rootDirectoryPath = _currentRootPath; }

            string catalogNamePattern = name + CATALOG_NAME_SEPARATOR;

            IEnumerable<string> fileNamesWithFullPath = Directory.EnumerateFiles(rootDirectoryPath, DEFAULT_SEARCH_PATTERN, SearchOption.AllDirectories);

            foreach (string fileNameWithFullPath in fileNamesWithFullPath)
            {
                // First test for file with no partial prefix "_xxx"
                if (String.Equals(Path.GetFileNameWithoutExtension(fileNameWithFullPath), name, StringComparison.CurrentCultureIgnoreCase)) { return fileNameWithFullPath; }

                // Then test with file with partial prefix "_xxx""
                if (Path.GetFileName(fileNameWithFullPath).StartsWith(catalogNamePattern)) { return fileNameWithFullPath.Substring(0, fileNameWithFullPath.LastIndexOf(CATALOG_NAME_SEPARATOR) + 1); }
            }

            throw new InvalidOperationException(string.Format("No file found from catalog name \"{0}\"", name));
        }

        public IEnumerable<string> GetAllFilePaths(string rootDirectoryPath = null)
        {
            if (rootDirectoryPath == null) { rootDirectoryPath = _currentRootPath; }

            List<string> checkedExtensionFilesPath = new List<string>();

            IEnumerable<string> fileNamesWithFullPath = Directory.EnumerateFiles(rootDirectoryPath, DEFAULT_SEARCH_PATTERN, SearchOption.AllDirectories);
            foreach (string fileNameWithFullPath in fileNamesWithFullPath)
            {
                    checkedExtensionFilesPath.Add(fileNameWithFullPath);
            }

            return checkedExtensionFilesPath;
        }
        /// <summary>
        /// A family is resolved under the default catalog directory even if DirectoryPath was
        /// changed; only CatalogFamily.ALL searches the current root.
        /// </summary>
        public IEnumerable<string> GetCatalogPathsFromType(string familyName)
        {
            if (familyName == CatalogFamily.ALL)
                return GetAllFilePaths(null);
            return GetAllFilePaths(Path.Combine(DEFAULT_CATALOG_DIRECTORY_PATH,familyName));
        }
        public static CatalogFilePathResolver Instance 
        {
            get { if (__instance == null) { __instance = new CatalogFilePathResolver(); } 
                return __instance; }
        }

        #endregion
    }

}
