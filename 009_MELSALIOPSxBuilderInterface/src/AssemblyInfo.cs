// TypeHelper (MELSALIO.Common.Utilities) searches only the assemblies that carry this attribute: here the interfaces
// that catalog workbooks name (the Interface columns of the area, category and field meta models) and that catalog
// rules query by name ("Get IMXXModule list ...").
[assembly: MELSALIO.Common.Utilities.TypeLookup]
