/*
 * Resolves types at runtime by scanning the modules of assemblies loaded in the current AppDomain
 * that carry TypeLookupAttribute. TryFindType and FindType map a simple type name to a Type,
 * FindImplementationOf and FindDirectImplementationOf pick the first class that passes an
 * interface test, and GetDecoratedClasses collects classes carrying a given attribute. Name
 * lookups and multi-interface lookups are cached in two static dictionaries that share one lock.
 * The lock is held only to read or write a cache, never during a scan, so two threads that miss at
 * once may both scan, and the later write wins. Misses are never cached, so each repeated miss
 * scans again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Helper class containing various methods to interact with Types at runtime
    /// </summary>
    public static class TypeHelper
    {
        #region Locking object

        private static Object __lock = new Object();
        #endregion

        #region Fields

        /// <summary>
        /// Keys are the exact names passed to TryFindType, including the keyword aliases, so "int"
        /// and "Int32" would be separate entries.
        /// </summary>
        private static Dictionary<String, Type> __discoveredTypes = new Dictionary<String, Type>();
        private static Dictionary<String, Type> __discoveredImplementations = new Dictionary<String, Type>();
        #endregion

        private static IEnumerable<Assembly> __assemblies = null;

        /// <summary>
        /// Returns all loaded assemblies that have been marked with the TypeLookupAttribute
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<Assembly> GetAssemblies()
        {   
            // The Where is deferred: the field and the return value hold a query that re-reads the
            // AppDomain's loaded assemblies each time it is enumerated, so assemblies loaded later
            // are picked up.
            __assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.GetCustomAttribute<TypeLookupAttribute>() != null);
            return __assemblies;
        }

        ///<summary>
        /// Return the default value for a generic type
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <returns></returns>
        public static TValue GetDefaultValue<TValue>()
        {
            // Null for reference types, the zeroed value for value types.
            return default(TValue);
        }

        /// <summary>
        /// Returns the default value for a type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object GetDefaultValue(Type type)
        {
            // Unlike the generic overload, this builds a reference type through its public
            // parameterless constructor rather than returning null, and throws for a class without
            // one. Value types yield their zeroed value.
            return Activator.CreateInstance(type);
        }
        

        /// <summary>
        /// Attempts to find a type for the provided name, returns false if it fails
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="foundType"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Extra Safety."),
        SuppressMessage("Microsoft.Globalization",
            "CA1303:Do not pass literals as localized parameters",
            Justification = "Need the literal for everything to work"),
        SuppressMessage("Microsoft.Design",
            "CA1026:DefaultParametersShouldNotBeUsed",
            Justification = "Keep it since its a private method."),
        SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Complexity is due to strongly typed deep dico.")]
        public static Boolean TryFindType(String typeName, out Type foundType)
        {
            // Null, empty or whitespace names fail at once, without touching the caches or
            // scanning.
            if (String.IsNullOrWhiteSpace(typeName))
            {
                foundType = null;
                return false;
            }

            lock (__lock)
            {
                if (__discoveredTypes.ContainsKey(typeName))
                {
                    foundType = __discoveredTypes[typeName];
                    return true;
                }
                else
                {
                    // Only these seven C# keywords are mapped directly; other aliases such as long
                    // or decimal fall through to the assembly scan.
                    switch (typeName)
                    {
                        case "byte":
                            __discoveredTypes[typeName] = foundType = typeof(byte);
                            return true;
                        case "char":
                            __discoveredTypes[typeName] = foundType = typeof(char);
                            return true;
                        case "bool":
                            __discoveredTypes[typeName] = foundType = typeof(bool);
                            return true;
                        case "int":
                            __discoveredTypes[typeName] = foundType = typeof(int);
                            return true;
                        case "string":
                            __discoveredTypes[typeName] = foundType = typeof(string);
                            return true;
                        case "double":
                            __discoveredTypes[typeName] = foundType = typeof(double);
                            return true;
                        case "float":
                            __discoveredTypes[typeName] = foundType = typeof(float);
                            return true;
                        default:
                            break;
                    }
                }
            }


            IEnumerable<Assembly> assemblies = GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                foreach (Module module in assembly.Modules)
                {
                    Type[] discoveredTypes = module.GetTypes();
                    foreach (Type discoveredType in discoveredTypes)
                    {
                        // Matching is case-sensitive on the simple name without namespace, so the
                        // first type with that name in assembly and module order wins, even if
                        // other types share the name.
                        if (discoveredType.Name.Equals(typeName))
                        {
                            lock (__lock)
                            {
                                __discoveredTypes[typeName] = foundType = discoveredType;
                            }
                            return true;
                        }
                    }
                }
            }

            foundType = null;
            return false;
        }


        /// <summary>
        /// Finds a type by name, if that fails an error will be thrown
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static Type FindType(String typeName)
        {
            Type foundType;
            if (!TryFindType(typeName, out foundType))
            {
                throw new InvalidOperationException(String.Format("No type named \"{0}\"", typeName));
            }
            return foundType;
        }


        /// <summary>
        /// Returns a concrete type that implements the provied interface type
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0#",
            Justification = "This method is not public")]
        public static Type FindImplementationOf(Type interfaceType)
        {
            // Wraps the single type in an array, so its cache key is just that type's text.
            return FindImplementationOf(new Type[] {interfaceType});
        }

        /// <summary>
        /// Returns a concrete type that implements the provied interface types
        /// </summary>
        /// <param name="interfaceTypes"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Safety caution the system could reject a type."),
        SuppressMessage("Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0#",
            Justification = "This method is not public")]
        public static Type FindImplementationOf(Type[] interfaceTypes)
        {
            // The cache key is the ToString of each type joined with '|', for example
            // "A.IFoo|A.IBar". The same interfaces in another order form a different key and are
            // cached separately.
            string __allInterface = string.Join("|", (IEnumerable<Type>)interfaceTypes);
            Type foundType = null;
            lock (__lock)
            {
                if (__discoveredImplementations.TryGetValue(__allInterface, out foundType))
                {
                    return foundType;
                }
            }

            IEnumerable<Assembly> assemblies = GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                foreach (Module module in assembly.Modules)
                {
                    Type[] types = module.GetTypes();
                    foreach (Type type in types)
                    {
                        if (type.IsClass)
                        {
                            // With an empty interfaceTypes array this stays true, so the first
                            // class scanned is returned and cached under the empty key.
                            Boolean allInterfaces = true;
                            foreach (Type interIteration in interfaceTypes)
                            {
                                // GetInterfaces includes interfaces inherited from base classes
                                // and from other interfaces, so a class can qualify through any of
                                // them.
                                if (!type.GetInterfaces().Contains(interIteration))
                                {
                                    allInterfaces = false;
                                    break;
                                }

                            }
                            if (allInterfaces)
                            {
                                lock (__lock)
                                {
                                    // A result is stored only after a match; when nothing matches,
                                    // the method throws below and nothing is cached.
                                    __discoveredImplementations[__allInterface] = type;
                                }
                                return type;
                            }
                        }
                    }
                }
            }
            throw new InvalidOperationException(string.Format("No type implementing the interface(s) : {0}", string.Join(", ", (IEnumerable<Type>)interfaceTypes)));
        }

        /// <summary>
        /// Finds a type that has a direct implementation (T : I) of the provided interfaceType.
        /// Mainly used for finding interfaces that implement an interface that has been implemented elsewhere (T : II, I).
        /// Great when creating generic type constraints.
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        public static Type FindDirectImplementationOf(Type interfaceType)
        {
            // Nothing is cached here, so every call scans again.
            IEnumerable<Assembly> assemblies = GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                foreach (Module module in assembly.Modules)
                {
                    Type[] discoveredTypes = module.GetTypes();
                    foreach (Type discoveredType in discoveredTypes)
                    {
                        if (discoveredType.IsClass)
                        {

                            // GetInterfaces returns every interface the class implements, not only
                            // those listed in its declaration.
                            Type[] directInterfaces = discoveredType.GetInterfaces();
                            IEnumerable<Type> baseInterfaces = directInterfaces.SelectMany(i => i.GetInterfaces());

                            // Keeps only the interfaces that no other implemented interface
                            // extends. For class T : II where II : I, GetInterfaces gives II and
                            // I, the base set is I, and only II remains, so T matches a search for
                            // II but not a search for I.
                            IEnumerable<Type> distinctInterfaces = directInterfaces.Where(i => baseInterfaces.All(b => b != i));

                            if (distinctInterfaces.Contains(interfaceType))
                            {
                                return discoveredType;
                            }
                        }
                    }
                }
            }

            throw new InvalidOperationException(String.Format("No type implementing the interface [{0}]", interfaceType.Name));
        }

        /// <summary>
        /// Returns a dictionary of types with a given attribute, for runtime lookup.
        /// Key = Type
        /// Value = Attribute associated with Type
        /// </summary>
        /// <typeparam name="TAttribute"></typeparam>
        /// <returns></returns>
        public static Dictionary<Type, TAttribute> GetDecoratedClasses<TAttribute>() where TAttribute : Attribute
        {
            // A new dictionary is built on each call; no cache is used.
            Dictionary<Type, TAttribute> decoratedMap = new Dictionary<Type, TAttribute>();

            IEnumerable<Assembly> assemblies = GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                // An exception anywhere in an assembly is swallowed: entries already added from it
                // stay, its remaining types are skipped, and the scan goes on with the next
                // assembly.
                try
                {
                    foreach (Module module in assembly.Modules)
                    {
                        Type[] discoveredTypes = module.GetTypes();
                        foreach (Type discoveredType in discoveredTypes)
                        {
                            if (discoveredType.IsClass)
                            {
                                TAttribute attribute = discoveredType.GetCustomAttribute<TAttribute>();
                                if (attribute != null)
                                {
                                    decoratedMap.Add(discoveredType, attribute);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            return decoratedMap;
        }

        /// <summary>
        /// Help Method to find Description of a Enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0#",
            Justification = "This method is not public")]
        public static String GetEnumDescription(Enum value)
        {
            // A value that is not a single named member, such as a combination of flags or an
            // undefined number, has no field of that name, so its ToString text is returned.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null)
                return value.ToString();

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes
                (typeof(DescriptionAttribute), false);

            // A member marked [Description("Too high")] returns "Too high"; a member without that
            // attribute returns its name.
            if (attributes != null && attributes.Length > 0)

                return attributes[0].Description;

            else

                return value.ToString();
        }

    }
}
