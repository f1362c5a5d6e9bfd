using System.Windows;

namespace ALVATRO.ToolPattern.Presentation
{
    /// <summary>
    /// The value of type <typeparamref name="T"/> attached to dependency objects: the same
    /// per-type attached property that <see cref="AttachedExtensions"/> reads and writes.
    /// </summary>
    public static class Attached<T>
    {
        /// <summary>
        /// The attached property holding the value, for bindings.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = AttachedExtensions.PropertyOf(typeof(T));

        public static T GetValue(DependencyObject element)
        {
            return AttachedExtensions.GetValue<T>(element);
        }

        public static void SetValue(DependencyObject element, T value)
        {
            AttachedExtensions.SetValue(element, value);
        }
    }
}
