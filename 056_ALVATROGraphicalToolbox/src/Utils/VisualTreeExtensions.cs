namespace ALVATRO.GraphicalToolbox.Utils
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// Visual tree queries as extension methods.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Gets every element of type <typeparamref name="T"/> below <paramref name="element"/> (not the element
        /// itself), nearest first.
        /// </summary>
        public static IEnumerable<T> GetVisualChildrenRecursive<T>(this DependencyObject element) where T : DependencyObject
        {
            var pending = new Queue<DependencyObject>(UIHelpers.GetVisualChildren(element));
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Dequeue();
                if (current is T found)
                {
                    yield return found;
                }
                foreach (DependencyObject child in UIHelpers.GetVisualChildren(current))
                {
                    pending.Enqueue(child);
                }
            }
        }
    }
}
