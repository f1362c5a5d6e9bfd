/*
 * Copy starts DeepCopy with an empty map from each original to its copy, compared by identity
 * through IdentityComparer. DeepCopy hands back immutable values unchanged and reuses a copy
 * already in the map. Any other object or array is shallow-cloned and put in the map before its
 * fields or elements are replaced by their own deep copies, so a cycle ends at the recorded clone.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System
{
    /// <summary>
    /// The deep copy the PSx Builder parts call as <c>x.Copy()</c> or <c>ObjectExtensions.Copy(x)</c> (010, 021, 023,
    /// 025, 026): every object reached through the fields of the original is copied once, so objects shared inside the
    /// graph stay shared in the copy and cycles are kept. Strings, primitives, enums, types and delegates are kept as
    /// they are.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// MemberwiseClone is protected on object, so it is reached by reflection; the clone keeps
        /// the runtime type and starts with all fields copied.
        /// </summary>
        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

        public static T Copy<T>(this T original)
        {
            return (T)DeepCopy(original, new Dictionary<object, object>(IdentityComparer.Instance));
        }

        /// <summary>
        /// Fields declared with one of these types are skipped, since the shallow clone already
        /// holds their values.
        /// </summary>
        private static bool IsImmutable(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || typeof(Type).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.IsPointer;
        }

        private static object DeepCopy(object original, Dictionary<object, object> copies)
        {
            if (original == null)
            {
                return null;
            }

            Type type = original.GetType();
            if (IsImmutable(type))
            {
                return original;
            }

            object existing;
            // The lookup is by identity, so two distinct objects that are Equal still get separate
            // copies.
            if (copies.TryGetValue(original, out existing))
            {
                return existing;
            }

            Array array = original as Array;
            if (array != null)
            {
                // The clone is registered before its elements are visited, so an element leading
                // back to this array gets this copy.
                Array arrayCopy = (Array)array.Clone();
                copies[original] = arrayCopy;
                if (!IsImmutable(type.GetElementType()))
                {
                    // One slot per dimension; for a [2,3] array CopyElements sets [0,0], [0,1],
                    // [0,2], [1,0] and so on.
                    int[] index = new int[array.Rank];
                    CopyElements(array, arrayCopy, 0, index, copies);
                }

                return arrayCopy;
            }

            object copy = MemberwiseCloneMethod.Invoke(original, null);
            copies[original] = copy;
            // GetFields with DeclaredOnly lists only the fields each type declares, so the loop
            // climbs to object to reach private base-class fields.
            for (Type current = type; current != null; current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsImmutable(field.FieldType))
                    {
                        continue;
                    }

                    field.SetValue(copy, DeepCopy(field.GetValue(original), copies));
                }
            }

            return copy;
        }

        private static void CopyElements(Array source, Array target, int dimension, int[] index, Dictionary<object, object> copies)
        {
            // Bounds are read per dimension, so arrays whose lower bound is not zero are walked
            // over their own range.
            for (int i = source.GetLowerBound(dimension); i <= source.GetUpperBound(dimension); i++)
            {
                index[dimension] = i;
                if (dimension + 1 < source.Rank)
                {
                    CopyElements(source, target, dimension + 1, index, copies);
                }
                else
                {
                    target.SetValue(DeepCopy(source.GetValue(index), copies), index);
                }
            }
        }

        /// <summary>
        /// Compares the objects of the graph by identity, whatever their own Equals says.
        /// </summary>
        private sealed class IdentityComparer : IEqualityComparer<object>
        {
            public static readonly IdentityComparer Instance = new IdentityComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                // RuntimeHelpers.GetHashCode ignores any GetHashCode override, matching the
                // ReferenceEquals test.
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
