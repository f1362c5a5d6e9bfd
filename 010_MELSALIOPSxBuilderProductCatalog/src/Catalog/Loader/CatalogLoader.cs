/*
 * Defines the loader hierarchy and picks a loader for a catalog name. CatalogLoaderFactory
 * collects classes marked with CatalogLoaderAttribute, resolves the name to a path, and selects
 * the one loader whose suffixes include the path's extension. A plain workbook goes to the Excel
 * loader. A split catalog, resolved to a shared prefix with no extension, goes to
 * ExcelSplittedCatalogLoader, which loads each part workbook through ExcelCatalogLoader into the
 * four slots of a RootCatalog. Callers call Load and then read Catalog.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;

using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog.Loader
{
    public abstract class CatalogLoader : ICatalogLoader
    {
        public const string DEFAULT_EXTENSION = "xlsx";

        public abstract bool Load();

        /// <summary>
        /// Filled by Load and null until Load has run.
        /// </summary>
        public ICatalog Catalog  { get; protected set; }
        protected CatalogLoader()
        {
        }
    }

    public abstract class CatalogFileLoader : CatalogLoader
    {
        private string _filePath;

        /// <summary>
        /// Internal, so only code in this assembly sets the path, and it has to be set before Load.
        /// </summary>
        internal void SetFilePath(string filePath)
        {
            _filePath = filePath;
        }

        public string FilePath
        {
            get { return _filePath; }
        }
    }

    /// <summary>
    /// No suffixes are given, so this loader is chosen for paths without an extension.
    /// </summary>
    [CatalogLoader()]
    public class ExcelSplittedCatalogLoader : CatalogFileLoader
    {
        #region Attributes

        public const string CONFIGURATION_PART = "Configuration";
        public const string SELECTION_PART = "Selection";
        public const string EDITION_PART = "Edition";
        public const string GENERATION_PART = "Generation";    
    
        public static readonly string[] CATALOG_PARTS = new string[] {CONFIGURATION_PART, SELECTION_PART, EDITION_PART, GENERATION_PART};

        string _catalogName;

        #endregion

        /// <summary>
        /// A missing part file only logs a warning, and a part that fails to load logs an error.
        /// Both return null, which leaves that slot of the root catalog empty instead of failing
        /// the whole load.
        /// </summary>
        ICatalog LoadNestedCatalog(string filePath)
        {
            if (!File.Exists(filePath))
            {
                ApplicationContext.Logger.Warning("Catalog '{0}' can be incomplete because '{1}' has not been found", _catalogName, System.IO.Path.GetFileName(filePath));
                return null;
            }

            ExcelCatalogLoader loader = new ExcelCatalogLoader();
            loader.SetFilePath(filePath);
            if (!loader.Load())
            {
                ApplicationContext.Logger.Error("Error while loading catalog part '{0}'", System.IO.Path.GetFileName(filePath));
                return null;
            }

            return loader.Catalog;
        }

        #region Base overrides

        /// <summary>
        /// FilePath is the shared prefix from CatalogFilePathResolver, e.g. ...\Io_. Trimming '_'
        /// from the end of its file name gives "Io". Each part path is the prefix plus the part
        /// name and .xlsx, e.g. ...\Io_Selection.xlsx.
        /// </summary>
        public override bool Load()
        {
            // It is useful to suppress the "_xxx" suffix in the catalog name
            _catalogName = Path.GetFileName(FilePath).TrimEnd(CatalogFilePathResolver.CATALOG_NAME_SEPARATOR);

            // A catalog built by CatalogFactory for this name is preferred, otherwise a plain
            // RootCatalog is used. Any result that isn't a RootCatalog throws before the parts are
            // loaded.
            this.Catalog = CatalogFactory.Instance.Build(_catalogName);

            if (this.Catalog == null)
            {
                this.Catalog = new RootCatalog();
            }

            this.Catalog.Name = _catalogName;

            RootCatalog rootCatalog = this.Catalog as RootCatalog;

            if (rootCatalog == null)
            {
                throw new Exception(string.Format("The catalog [{0}] must inherit [SplittedCatalog] to be loaded from [ExcelSplittedCatalogLoader].", _catalogName));
            }
            #region Loading
            // Parts load in configuration, selection, edition, generation order. Load returns true
            // even when every part is missing, so callers must cope with empty slots.
            rootCatalog.Configuration = LoadNestedCatalog(FilePath + CONFIGURATION_PART + "." + DEFAULT_EXTENSION);
            rootCatalog.Selection = LoadNestedCatalog(FilePath + SELECTION_PART + "." + DEFAULT_EXTENSION);
            rootCatalog.Edition = LoadNestedCatalog(FilePath + EDITION_PART + "." + DEFAULT_EXTENSION);
            rootCatalog.Generation = LoadNestedCatalog(FilePath + GENERATION_PART + "." + DEFAULT_EXTENSION);

            #endregion
            return true;
        }

        #endregion
    }


        #region LoaderAttribute
    public class CatalogLoaderFactory
    {
        /// <summary>
        /// Maps each decorated loader type to its attribute. It is built once in the constructor,
        /// so loaders are discovered when the factory is created.
        /// </summary>
        Dictionary<Type, CatalogLoaderAttribute> _loaderAttributes;

        private IEnvironment _env = ApplicationContext.Environment;
        #region Constructors

        public CatalogLoaderFactory()
        {
            _loaderAttributes = TypeHelper.GetDecoratedClasses<CatalogLoaderAttribute>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The path is looked up under the resources path itself, not the resolver's DirectoryPath.
        /// The extension is lowercased and its dot removed, so Data.XLSX selects the loader
        /// declaring "xlsx". No matching loader, or more than one, throws NotSupportedException.
        /// </summary>
        public ICatalogLoader GetLoader(string catalogName)
        {
            string filePath = CatalogFilePathResolver.Instance.GetFilePath(catalogName, _env.ResourcesPath);
            string fileExtension = Path.GetExtension(filePath);

            if (!string.IsNullOrEmpty(fileExtension))
            {
                fileExtension = fileExtension.Substring(1).ToLower(); //remove the dot before extension
            }

            IEnumerable<KeyValuePair<Type, CatalogLoaderAttribute>> candidateReaders = _loaderAttributes.Where(pair => pair.Value.FileSuffixes.Contains(fileExtension));

            if (candidateReaders.Count() == 0)
            {
                throw new NotSupportedException(string.Format("The extension \"{0}\" is not valid for a catalog file name", fileExtension));
            }
            if (candidateReaders.Count() > 1)
            {
                throw new NotSupportedException("Ambiguous decoration on catalog loaders");
            }

            KeyValuePair<Type, CatalogLoaderAttribute> item = candidateReaders.FirstOrDefault();

            CatalogFileLoader loader;
            // Any failure to create the loader returns null instead of throwing. This includes a
            // decorated type that doesn't derive from CatalogFileLoader and so fails the cast.
            try
            {
                loader = (CatalogFileLoader)Activator.CreateInstance(item.Key);
            }
            catch
            {
                return null;
            }

            loader.SetFilePath(filePath);

            return loader;
        }

        #endregion
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class CatalogLoaderAttribute : Attribute
    {
        #region Fields

        public readonly string[] FileSuffixes;

        #endregion
        #region Constructors

        /// <summary>
        /// With no arguments, FileSuffixes holds a single string.Empty entry, which equals the
        /// extension GetLoader computes for a path without one.
        /// </summary>
        public CatalogLoaderAttribute(params string[] fileSuffixes)
        {
            if (fileSuffixes.Length == 0)
            {
                this.FileSuffixes = new string[] { string.Empty };
            }

            else
            {
                this.FileSuffixes = fileSuffixes;
            }
        }

        #endregion
    }

    #endregion
}
