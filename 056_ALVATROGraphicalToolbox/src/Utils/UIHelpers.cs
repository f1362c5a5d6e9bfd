namespace ALVATRO.GraphicalToolbox.Utils
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    /// <summary>
    /// Walks the visual tree.
    /// </summary>
    public static class UIHelpers
    {
        /// <summary>
        /// Finds the nearest element of type <typeparamref name="T"/> from <paramref name="element"/>
        /// (included) up to the root; content elements (such as a text run) are walked through
        /// their logical parent.
        /// </summary>
        /// <returns>The element found, or null.</returns>
        public static T FindVisualAncestorByType<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null)
            {
                T found = element as T;
                if (found != null)
                {
                    return found;
                }

                element = GetParent(element);
            }

            return null;
        }

        /// <summary>
        /// Finds the element of type <typeparamref name="T"/> below <paramref name="element"/>
        /// that is nearest to it (breadth first).
        /// </summary>
        /// <returns>The element found, or null.</returns>
        public static T FindVisualDescendantByType<T>(DependencyObject element) where T : DependencyObject
        {
            if (element == null)
            {
                return null;
            }

            var pending = new Queue<DependencyObject>(GetVisualChildren(element));
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Dequeue();
                T found = current as T;
                if (found != null)
                {
                    return found;
                }

                foreach (DependencyObject child in GetVisualChildren(current))
                {
                    pending.Enqueue(child);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the direct visual children of <paramref name="element"/>; none for an element that
        /// is not a visual.
        /// </summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject element)
        {
            if (element is Visual || element is Visual3D)
            {
                int count = VisualTreeHelper.GetChildrenCount(element);
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(element, i);
                }
            }
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element is Visual || element is Visual3D)
            {
                return VisualTreeHelper.GetParent(element);
            }

            return LogicalTreeHelper.GetParent(element);
        }
    }
}
