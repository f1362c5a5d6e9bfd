// TypeHelper (MELSALIO.Common.Utilities) searches only the assemblies that carry this attribute: here the
// program's [ApplicationEnvironment], which ApplicationContext.Environment picks.
[assembly: MELSALIO.Common.Utilities.TypeLookup]
