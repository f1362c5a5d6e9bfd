/*
 * Marks a loader class with the file extensions it handles, which the factory matches against the
 * file's lowercase extension without its dot.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Loader
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class CatalogLoaderAttribute : Attribute
    {
        #region Data members

        public readonly String[] FileSuffixes;

        #endregion

        #region Constructors

        public CatalogLoaderAttribute(params String[] fileSuffixes)
        {
            // With no suffixes the list holds one empty string, which matches a path that has no
            // extension.
            if (fileSuffixes.Length == 0)
                FileSuffixes = new[] { String.Empty };
            else
                FileSuffixes = fileSuffixes;
        }

        #endregion
    }
}
