/*
 * Copy starts the recursive overload with an empty map from originals to their copies, and that
 * map is passed down the whole walk. Each object not kept as is is shallow-cloned through
 * MemberwiseClone and entered in the map. Its fields that are not kept as is, or for an array its
 * elements, are then replaced by deep copies.
 */
using System.Collections.Generic;
using System.ArrayExtensions;
using System.Reflection;

namespace System
{
    /// <summary>
    /// Deep copy of any object graph: every object reached through its fields is copied once, so shared references and
    /// cycles keep their shape in the copy. Strings, primitives, enums, types and delegates are kept as they are.
    /// </summary>
    public static class ObjectExtensions
    {
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

        public static T Copy<T>(this T original)
        {
            return (T)Copy(original, new Dictionary<object, object>(new ReferenceEqualityComparer()));
        }

        private static bool IsKeptAsIs(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || typeof(Type).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.IsPointer;
        }

        private static object Copy(object original, IDictionary<object, object> copies)
        {
            if (original == null)
                return null;
            var type = original.GetType();
            if (IsKeptAsIs(type))
                return original;

            object copy;
            // An object met again, through a shared reference or a cycle, returns the copy already
            // made.
            if (copies.TryGetValue(original, out copy))
                return copy;

            copy = CloneMethod.Invoke(original, null);
            // The clone is added before its fields are walked, so a field leading back to this
            // object finds it in the map.
            copies.Add(original, copy);

            var array = copy as Array;
            if (array != null)
            {
                if (!IsKeptAsIs(type.GetElementType()))
                    array.ForEach((a, indices) => a.SetValue(Copy(((Array)original).GetValue(indices), copies), indices));
                return copy;
            }

            // Each type up the base chain yields its own declared fields, including private ones
            // that a derived type does not list.
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsKeptAsIs(field.FieldType))
                        continue;
                    field.SetValue(copy, Copy(field.GetValue(original), copies));
                }
            }

            return copy;
        }
    }
}
