using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.GenericTools
{
    /// <summary>
    /// Extension methods collection (non-sorted at the moment
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Removes the entries in the collection that meet the specified condition (predicate)
        /// </summary>
        /// <typeparam name="T">Generic type of the entries of the collection</typeparam>
        /// <param name="coll">ObservableCollection of T</param>
        /// <param name="condition">Predicate which when is met, removes the object from the collection</param>
        /// <returns>The number of items removed from the collection (0 if not a single one found)</returns>
        /// <remarks>
        /// WARNING: Not a safe way of deletting each item. If changes are expected on the collection, use a safer mechanism.
        /// Basically, the subscribers to the CollectionChanged event should be notified in each removing of an item.
        /// With this implementation, items are removed one by one, and the subscribers accept the changes as they take place.
        ///        
        /// </remarks>
        /// <example>
        ///Examples:
        ///Range().Remove(s => s.Length > 1);
        ///Range().Remove(s => s.Length > 2);
        ///Range().Remove(s => s == "A");
        ///Range().Remove(s => s != "A");
        /// </example>
        public static int Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            // The matches are copied into a list before any removal, so the collection is never
            // changed while it is being enumerated.
            var itemsToRemove = coll.Where(condition).ToList();

            foreach (var itemToRemove in itemsToRemove)
            {
                //Needs to be a "one-by-one" removal, so the subscribers to the event (attached handler))
                //receive a notification that the collection has been change on each action, otherwise they would
                //act upon datasource and an exception would be ejected
                coll.Remove(itemToRemove);
            }
            // Reports how many items matched the condition, which is 0 for an empty collection or
            // when nothing matched.
            return itemsToRemove.Count();
        }
    }
}
