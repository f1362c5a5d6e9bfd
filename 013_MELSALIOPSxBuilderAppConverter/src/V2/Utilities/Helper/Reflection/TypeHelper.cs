/*
 * Finds types at run time by scanning the modules of loaded assemblies that carry
 * TypeLookupAttribute. Types can be found by simple name, by a set of implemented interfaces, by a
 * directly implemented interface, or by a class attribute. Name lookups and interface-set lookups
 * cache their results in two dictionaries guarded by one shared lock. The lock is held only around
 * cache reads and writes, not during a scan, so concurrent misses can scan in parallel. The
 * direct-implementation and attribute searches rescan on every call. Small helpers for default
 * values and enum descriptions sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection
{
    public static class TypeHelper
    {
        private static object __lock = new object ();

        /// <summary>
        /// Maps the exact name string a caller passed to the resolved Type, including the seven
        /// keyword aliases.
        /// </summary>
        private static Dictionary<string , Type> __discoveredTypes = new Dictionary<string , Type> ();
        /// <summary>
        /// Maps a '|'-joined list of interface names to the first class found implementing all of
        /// them.
        /// </summary>
        private static Dictionary<string , Type> __discoveredImplementations = new Dictionary<string , Type> ();

        private static IEnumerable<Assembly> __assemblies = null;

        /// <summary>
        /// Re-queries the AppDomain on each call and overwrites __assemblies. The result is a
        /// deferred LINQ query, so it is evaluated again each time it is enumerated and includes
        /// assemblies loaded since.
        /// </summary>
        public static IEnumerable<Assembly> GetAssemblies ()
        {
            __assemblies = from assembly in AppDomain.CurrentDomain.GetAssemblies ()
                           where assembly.GetCustomAttribute<TypeLookupAttribute> ()
                                 != null
                           select assembly;
            return __assemblies;
        }

        /// <summary>
        /// Null for a reference type, the zeroed value for a value type.
        /// </summary>
        public static TValue GetDefaultValue<TValue> ()
        {
            return default ( TValue );
        }

        /// <summary>
        /// Uses Activator.CreateInstance, so a value type yields its zeroed value, while a class
        /// yields a new object from its public parameterless constructor rather than null.
        /// </summary>
        public static object GetDefaultValue ( Type type )
        {
            return Activator.CreateInstance ( type );
        }

        /// <summary>
        /// Resolution order: a blank name fails at once, then the cache is checked, then seven C#
        /// keyword aliases, then a scan comparing each type's simple Name case-sensitively with
        /// typeName. The first match wins, so if two classes share a Name, the one seen first in
        /// assembly and module order is returned and cached.
        /// </summary>
        public static bool TryFindType ( string typeName , out Type foundType )
        {
            if ( string.IsNullOrWhiteSpace ( typeName ) )
            {
                foundType = null;
                return false;
            }

            lock ( __lock )
            {
                if ( __discoveredTypes.ContainsKey ( typeName ) )
                {
                    foundType = __discoveredTypes [ typeName ];
                    return true;
                }

                // Only these keywords map directly; names such as "long" or "decimal" fall through
                // to the assembly scan.
                switch ( typeName )
                {
                    case "byte": __discoveredTypes [ typeName ] = foundType = typeof ( byte ); return true;
                    case "char": __discoveredTypes [ typeName ] = foundType = typeof ( char ); return true;
                    case "bool": __discoveredTypes [ typeName ] = foundType = typeof ( bool ); return true;
                    case "int": __discoveredTypes [ typeName ] = foundType = typeof ( int ); return true;
                    case "string": __discoveredTypes [ typeName ] = foundType = typeof ( string ); return true;
                    case "double": __discoveredTypes [ typeName ] = foundType = typeof ( double ); return true;
                    case "float": __discoveredTypes [ typeName ] = foundType = typeof ( float ); return true;
                }
            }
            var assemblies = GetAssemblies ();
            foreach ( var assembly in assemblies )
            {
                foreach ( var module in assembly.Modules )
                {
                    var types = module.GetTypes ();
                    foreach ( var type in types )
                    {
                        // Types whose full name starts with the V1 namespace prefix are skipped,
                        // so a name defined in both the V1 and V2 namespaces resolves to the
                        // non-V1 type.
                        if ( type.Name.Equals ( typeName ) && !type.FullName.StartsWith ( "MELSALIO.PSxBuilder.AppConverter.V1" ) )
                        {
                            lock ( __lock )
                            {
                                __discoveredTypes [ typeName ] = foundType = type;
                            }

                            return true;
                        }
                    }
                }
            }

            // A miss is not cached, so each later call for an unknown name scans again.
            foundType = null;
            return false;
        }

        /// <summary>
        /// Same lookup as TryFindType, but a miss raises InvalidOperationException naming the
        /// requested type.
        /// </summary>
        public static Type FindType ( string typeName )
        {
            if ( !TryFindType ( typeName , out var type ) )
                throw new InvalidOperationException ( string.Format ( "No type named \"{0}\"" , typeName ) );
            return type;
        }

        /// <summary>
        /// Extension form, so typeof(IFoo).FindImplementationOf() searches for a class implementing
        /// that single interface.
        /// </summary>
        public static Type FindImplementationOf ( this Type interfaceType )
        {
            return FindImplementationOf ( new[] { interfaceType } );
        }

        public static Type FindImplementationOf ( Type[] interfaceTypes )
        {
            // Join uses each Type's ToString, which is the namespace-qualified name, so [IA, IB]
            // becomes "Ns.IA|Ns.IB". Order matters: [IB, IA] is a separate cache entry even though
            // it matches the same classes.
            var signature = string.Join<Type> ( "|" , interfaceTypes );
            Type type = null;

            lock ( __lock )
            {
                if ( __discoveredImplementations.TryGetValue ( signature , out type ) )
                    return type;
            }

            var assemblies = GetAssemblies ();
            foreach ( var assembly in assemblies )
            {
                foreach ( var module in assembly.Modules )
                {
                    var types = module.GetTypes ();
                    foreach ( var currentType in types )
                    {
                        // Only classes are candidates. GetInterfaces includes inherited
                        // interfaces, so a class implementing a derived interface also satisfies a
                        // request for its base.
                        if ( !currentType.IsClass ) continue;
                        // With an empty interfaceTypes array, found stays true, so the first class
                        // scanned is returned and cached under the empty signature.
                        var found = true;
                        foreach ( var interfaceType in interfaceTypes )
                        {
                            if ( !currentType.GetInterfaces ().Contains ( interfaceType ) )
                            {
                                found = false;
                                break;
                            }
                        }

                        if ( found )
                        {
                            lock ( __lock )
                            {
                                // Like TryFindType, the indexer allows two threads to store the
                                // same signature.
                                __discoveredImplementations [ signature ] = type = currentType;
                            }

                            return type;
                        }
                    }
                }
            }

            throw new InvalidOperationException ( string.Format ( "No type implementing the interface(s) : {0}" , string.Join<Type> ( ", " , interfaceTypes ) ) );
        }

        /// <summary>
        /// Returns the first class that lists interfaceType among its direct interfaces. Results
        /// are not cached, and a miss throws.
        /// </summary>
        public static Type FindDirectImplementationOf ( Type interfaceType )
        {
            var assemblies = GetAssemblies ();
            foreach ( var assembly in assemblies )
            {
                foreach ( var module in assembly.Modules )
                {
                    var types = module.GetTypes ();
                    foreach ( var currentType in types )
                    {
                        if ( !currentType.IsClass ) continue;
                        var interfaces = currentType.GetInterfaces ();
                        // An interface counts as direct when no other interface of the class
                        // inherits it. For a class implementing IFieldMetaModel, GetInterfaces
                        // yields IFieldMetaModel, IMetaModelItem and IScopedObject. The last two
                        // are bases of IFieldMetaModel, so only IFieldMetaModel is direct, and a
                        // search for IMetaModelItem skips that class.
                        var baseInterfaces = interfaces.SelectMany ( i => i.GetInterfaces () );
                        var directInterfaceTypes = interfaces.Where ( i => baseInterfaces.All ( b => b != i ) );

                        if ( directInterfaceTypes.Contains ( interfaceType ) )
                            return currentType;
                    }
                }
            }

            throw new InvalidOperationException ( string.Format ( "No type implementing the interface [{0}]" , interfaceType.Name ) );
        }

        /// <summary>
        /// Maps each class in the scanned assemblies that carries TAttribute to its attribute
        /// instance, repeating the whole search on each call.
        /// </summary>
        public static Dictionary<Type , TAttribute> GetDecoratedClasses<TAttribute> () where TAttribute : Attribute
        {
            var res = new Dictionary<Type , TAttribute> ();
            var assemblies = GetAssemblies ();
            foreach ( var assembly in assemblies )
            {
                // An exception inside an assembly, such as a type-load failure in GetTypes,
                // abandons the rest of that assembly. Entries already added are kept, and the scan
                // moves on to the next assembly.
                try
                {
                    foreach ( var module in assembly.Modules )
                    {
                        var types = module.GetTypes ();
                        foreach ( var currentType in types )
                        {
                            if ( !currentType.IsClass ) continue;
                            var attr = currentType.GetCustomAttribute<TAttribute> ();
                            if ( attr != null )
                                res.Add ( currentType , attr );
                        }
                    }
                }
                catch
                {
                    // Fail Silently, "Should" not happen anyway.
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the Description attribute text of the enum member, or its name when it has none.
        /// ValueUnitEnum.mm has no Description, so it gives "mm". An undefined value such as
        /// (ValueUnitEnum)99 has no matching field, so it gives "99".
        /// </summary>
        public static string GetEnumDescription ( Enum value )
        {
            var fi = value.GetType ().GetField ( value.ToString () );
            if ( fi == null )
                return value.ToString ();

            var attributes =
                (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes (
                    typeof ( System.ComponentModel.DescriptionAttribute ) ,
                    false );

            if ( attributes != null &&
                 attributes.Length > 0 )
                return attributes [ 0 ].Description;
            return value.ToString ();
        }
    }
}
