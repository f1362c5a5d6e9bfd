/*
 * Base types for catalog loaders: a loader fills its Catalog when Load runs, and the file-based
 * variant also carries the source path, which the factory sets once before handing the loader out.
 */
using System;
using System.Diagnostics;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Loader
{
    public abstract class CatalogLoader : Interface.Catalog.ICatalogLoader
    {
        public const String DEFAULT_EXTENSION = "xlsx";

        #region Properties

        public Interface.Catalog.ICatalog Catalog
        {
            get { return _catalog; }
            protected set { _catalog = value; }
        }
        private Interface.Catalog.ICatalog _catalog = null;

        #endregion

        #region Methods

        public abstract Boolean Load();

        #endregion
    }

    public abstract class CatalogFileLoader : CatalogLoader
    {
        #region Methods

        /// <summary>
        /// These are debug-only checks: the path may be set a single time and must be non-empty,
        /// and release builds skip both asserts.
        /// </summary>
        internal void SetFilePath(String filePath)
        {
            Debug.Assert(_filePath == null);
            Debug.Assert(!String.IsNullOrEmpty(filePath));

            _filePath = filePath;
        }
        #endregion

        #region Properties

        public String FilePath
        {
            get { return _filePath; }
        }
        private String _filePath = null;

        #endregion
    }
}
