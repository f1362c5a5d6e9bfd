// TypeHelper (MELSALIO.Common.Utilities) searches only the assemblies that carry this attribute: here the
// [CatalogManager] and [CatalogLoader] classes, the catalog classes and the classes named by catalog sheets.
[assembly: MELSALIO.Common.Utilities.TypeLookup]
