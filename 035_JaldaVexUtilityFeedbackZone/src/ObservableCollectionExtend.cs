using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldaVex.Utility.FeedbackZone
{
    /// <summary>
    /// Extends observable collection
    /// </summary>
    public static class ObservableCollectionExtend
    {
        /// <summary>
        /// Adds a range.
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="items">The items.</param>
        public static void AddRange<TSource>(this ObservableCollection<TSource> source, IEnumerable<TSource> items)
        {
            // Each Add raises its own CollectionChanged, so 100 items give 100 notifications. A
            // null items throws before anything is added.
            foreach (TSource item in items)
            {
                source.Add(item);
            }
        }
    }
}
