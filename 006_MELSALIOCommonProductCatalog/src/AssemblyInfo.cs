// TypeHelper (MELSALIO.Common.Utilities) searches only the assemblies that carry this attribute: here the
// classes named by catalog sheets that this part holds (Property, for the rows of a catalog's Description sheet).
[assembly: MELSALIO.Common.Utilities.TypeLookup]
