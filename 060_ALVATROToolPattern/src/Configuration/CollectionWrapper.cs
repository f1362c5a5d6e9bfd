using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Read-only <see cref="ICollection{T}"/> view over a non-generic collection, such as a
    /// configuration element collection whose elements implement <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">The type the elements are seen as.</typeparam>
    public class CollectionWrapper<T> : ICollection<T>
    {
        private readonly ICollection collection;

        /// <summary>
        /// Initializes a new view over <paramref name="collection"/>. The view is live: later
        /// changes to the collection are seen.
        /// </summary>
        /// <param name="collection">The wrapped collection; every element must be a <typeparamref name="T"/>.</param>
        public CollectionWrapper(ICollection collection)
        {
            Requires.NotNull(collection, "collection");

            this.collection = collection;
        }

        public int Count
        {
            get { return collection.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Contains(T item)
        {
            return collection.Cast<T>().Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            Requires.NotNull(array, "array");

            foreach (T item in collection)
            {
                array[arrayIndex++] = item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return collection.Cast<T>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ICollection<T>.Add(T item)
        {
            throw ExceptionBuilder.NotSupported();
        }

        void ICollection<T>.Clear()
        {
            throw ExceptionBuilder.NotSupported();
        }

        bool ICollection<T>.Remove(T item)
        {
            throw ExceptionBuilder.NotSupported();
        }
    }
}
