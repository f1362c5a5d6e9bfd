/*
 * Guard methods called at the start of public members. Each one returns quietly when the argument
 * is acceptable and throws the matching argument exception otherwise. Messages are formatted in
 * the current culture and name the parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Argument checks shared by the whole tool pattern; each one throws the matching argument exception.
    /// </summary>
    public static class Requires
    {
        /// <summary>
        /// For a value type that cannot be null, the comparison is always false, so the check never
        /// throws.
        /// </summary>
        public static void NotNull<T>(T value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        public static void NotNullOrEmpty(string value, string parameterName)
        {
            NotNull(value, parameterName);
            // Only length zero is rejected, so a string of spaces passes; configuration values use
            // NonEmptyStringValidator for that.
            if (value.Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Messages.ArgumentEmpty, parameterName), parameterName);
            }
        }

        public static void NotNullOrEmpty(ICollection value, string parameterName)
        {
            NotNull(value, parameterName);
            if (value.Count == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Messages.ArgumentEmpty, parameterName), parameterName);
            }
        }

        public static void InRange(int value, int minimum, int maximum, string parameterName)
        {
            // Both bounds are inclusive: InRange(5, 1, 5, "n") passes, while 0 and 6 throw.
            if (value < minimum || value > maximum)
            {
                throw new ArgumentOutOfRangeException(parameterName, value, string.Format(CultureInfo.CurrentCulture, Messages.ArgumentOutOfRange, minimum, maximum));
            }
        }

        public static void NotNullOrNullElements<T>(IEnumerable<T> values, string parameterName)
        {
            NotNull(values, parameterName);
            // The null check comes first, because the next call accepts a null sequence.
            NullOrNotNullElements(values, parameterName);
        }

        public static void NullOrNotNullElements<T>(IEnumerable<T> values, string parameterName)
        {
            if (values == null)
            {
                // A null sequence is accepted here; only null elements are rejected.
                return;
            }

            // The whole sequence is enumerated, so a lazy sequence runs once here. The first null
            // element throws.
            foreach (T value in values)
            {
                if (value == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Messages.ArgumentHasNullElement, parameterName), parameterName);
                }
            }
        }

        public static void OfType<T>(object value, string parameterName)
        {
            NotNull(value, parameterName);
            // The check uses "is", so a derived type or an implemented interface satisfies T.
            if (!(value is T))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Messages.ArgumentNotExpectedType, parameterName, typeof(T)), parameterName);
            }
        }

        public static void Assignable(Type type, Type baseType, string parameterName)
        {
            NotNull(type, parameterName);
            // The check passes when type equals baseType, derives from it or implements it. For
            // example, Assignable(typeof(string), typeof(object), "t") passes.
            if (!baseType.IsAssignableFrom(type))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Messages.ArgumentNotExpectedType, parameterName, baseType), parameterName);
            }
        }
    }
}
