/*
 * Locates catalog spreadsheet files through one shared resolver instance. Each lookup recursively
 * enumerates .xlsx files under a root folder. That root defaults to the Catalog folder inside the
 * environment's resources path, can be replaced through DirectoryPath, and can be overridden for a
 * single call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
    public sealed class CatalogFilePathResolver
    {
        public const char CATALOG_NAME_SEPARATOR = '_';
        public const string DEFAULT_CATALOG_DIRECTORY = "Catalog";
        public const string DEFAULT_SEARCH_PATTERN = "*.xlsx";
        public const string ALL_FILE_SEARCH_PATTERN = "*.*";

        /// <summary>
        /// _env must be declared before DEFAULT_CATALOG_DIRECTORY_PATH because static field
        /// initializers run in textual order; placed below it, the Path.Combine call would read a
        /// null environment and throw.
        /// </summary>
        private static IEnvironment _env = ApplicationContext.Environment;
        public static readonly string DEFAULT_ROOT_DIRECTORY_PATH = Directory.GetCurrentDirectory();
        public static readonly string DEFAULT_CATALOG_DIRECTORY_PATH = Path.Combine(_env.ResourcesPath, DEFAULT_CATALOG_DIRECTORY);
        private static CatalogFilePathResolver __instance = null;

        private string _currentRootPath = null;

        private CatalogFilePathResolver()
        {
            _currentRootPath = DEFAULT_CATALOG_DIRECTORY_PATH;
        }

        public static CatalogFilePathResolver Instance
        {
            get
            {
                if (__instance == null) __instance = new CatalogFilePathResolver();
                return __instance;
            }
        }

        public string DirectoryPath
        {
            get { return _currentRootPath; }
            set
            {
                // The non-empty check is a Debug.Assert, so it only takes effect in debug builds.
                Debug.Assert(!string.IsNullOrEmpty(value));
                _currentRootPath = value;
            }
        }

        public string GetFilePath(string name, string rootDirectoryPath = null)
        {
            if (rootDirectoryPath == null) rootDirectoryPath = _currentRootPath;
            string prefix = name + CATALOG_NAME_SEPARATOR;
            IEnumerable<string> files = Directory.EnumerateFiles(rootDirectoryPath, DEFAULT_SEARCH_PATTERN, SearchOption.AllDirectories);
            foreach (string file in files)
            {
                // Files are checked in enumeration order and the first hit wins. An exact
                // base-name match that ignores case returns the full path, e.g. name "pumps"
                // matches ".../Pumps.xlsx".
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.CurrentCultureIgnoreCase)) return file;
                // A file named with the catalog name plus '_' returns only the path up to and
                // including its last underscore, e.g. "Pumps_v2.xlsx" yields ".../Pumps_". This
                // prefix test is case-sensitive, unlike the exact match.
                if (Path.GetFileName(file).StartsWith(prefix)) return file.Substring(0, file.LastIndexOf(CATALOG_NAME_SEPARATOR) + 1);
            }
            throw new InvalidOperationException(string.Format("No file found from catalog name \"{0}\"", name));
        }

        public IEnumerable<string> GetAllFilePaths(string rootDirectoryPath = null)
        {
            if (rootDirectoryPath == null) rootDirectoryPath = _currentRootPath;
            List<string> filePaths = new List<string>();
            IEnumerable<string> files = Directory.EnumerateFiles(rootDirectoryPath, DEFAULT_SEARCH_PATTERN, SearchOption.AllDirectories);
            foreach (string file in files)
            {
                filePaths.Add(file);
            }
            return filePaths;
        }

        public IEnumerable<string> GetCatalogPathsFromType(string familyName)
        {
            // An empty family searches the current root. Any other family is searched under the
            // default catalog directory, ignoring a root set through DirectoryPath.
            if (familyName == "") return GetAllFilePaths(null);
            else return GetAllFilePaths(Path.Combine(DEFAULT_CATALOG_DIRECTORY_PATH, familyName));
        }
    }
}
