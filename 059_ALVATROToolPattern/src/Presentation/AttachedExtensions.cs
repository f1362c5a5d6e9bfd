using System;
using System.Collections.Generic;
using System.Windows;

namespace ALVATRO.ToolPattern.Presentation
{
    /// <summary>
    /// Attaches values to dependency objects by type: each type <c>T</c> has one attached property,
    /// so an element holds at most one value of each type.
    /// </summary>
    public static class AttachedExtensions
    {
        private static readonly Dictionary<Type, DependencyProperty> properties = new Dictionary<Type, DependencyProperty>();

        /// <summary>
        /// Gets the value of type <typeparamref name="T"/> attached to <paramref name="element"/>,
        /// or the default value when none is.
        /// </summary>
        public static T GetValue<T>(this DependencyObject element)
        {
            Requires.NotNull(element, "element");

            object value = element.GetValue(PropertyOf(typeof(T)));
            return value == null ? default(T) : (T)value;
        }

        /// <summary>
        /// Attaches <paramref name="value"/> to <paramref name="element"/>, replacing the value of
        /// the same type attached before.
        /// </summary>
        public static void SetValue<T>(this DependencyObject element, T value)
        {
            Requires.NotNull(element, "element");

            element.SetValue(PropertyOf(typeof(T)), value);
        }

        /// <summary>
        /// Removes the value of type <typeparamref name="T"/> attached to <paramref name="element"/>.
        /// </summary>
        public static void ClearValue<T>(this DependencyObject element)
        {
            Requires.NotNull(element, "element");

            element.ClearValue(PropertyOf(typeof(T)));
        }

        internal static DependencyProperty PropertyOf(Type type)
        {
            lock (properties)
            {
                DependencyProperty property;
                if (!properties.TryGetValue(type, out property))
                {
                    property = DependencyProperty.RegisterAttached(type.FullName.Replace('.', '_').Replace('`', '_').Replace('+', '_'), typeof(object), typeof(AttachedExtensions));
                    properties.Add(type, property);
                }

                return property;
            }
        }
    }
}
