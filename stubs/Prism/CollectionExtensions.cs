// Stand-in for Prism (the outside WPF composition library), written for this project:
// adding a sequence of items to a collection in one call (used on observable collections of view models).
using System;
using System.Collections.Generic;

namespace Prism
{
    public static class CollectionExtensions
    {
        /// <summary>Adds each item of <paramref name="items"/> to <paramref name="collection"/>, in order; returns the collection.</summary>
        public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null) throw new ArgumentNullException(nameof(collection));
            if (items == null) throw new ArgumentNullException(nameof(items));

            foreach (T item in items)
            {
                collection.Add(item);
            }

            return collection;
        }
    }
}
