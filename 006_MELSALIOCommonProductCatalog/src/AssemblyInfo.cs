// TypeHelper (MELSALIO.Common.Utilities) searches only the assemblies that carry this attribute: here Property, the
// class the catalog loaders build from each row of a catalog workbook's Description sheet.
[assembly: MELSALIO.Common.Utilities.TypeLookup]
