using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection;

// TypeHelper finds catalog managers, catalog loaders, catalogs and catalog object classes by reflection, only in
// assemblies that carry this mark.
[assembly: TypeLookup]
