/*
 * Keeps the extensions attached to one owner: Add, Remove and Clear change the list under
 * syncLock, then call Attach or Detach outside it, while reads return copies or results taken
 * under the lock, so callers can enumerate while others change the collection.
 */
namespace ALVATRO.ToolPattern.ComponentModel
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The extensions of an extensible object: an extension added is attached to the owner, one
    /// removed is detached from it.
    /// </summary>
    /// <typeparam name="TOwner">The type being extended.</typeparam>
    public class ExtensionCollection<TOwner> : IExtensionCollection<TOwner>
      where TOwner : IExtensibleObject<TOwner>
    {
        private readonly object syncLock = new object();
        private readonly List<IExtension<TOwner>> items = new List<IExtension<TOwner>>();
        private readonly TOwner owner;

        public ExtensionCollection(TOwner owner)
        {
            Requires.NotNull(owner, "owner");

            this.owner = owner;
        }

        public int Count
        {
            get { lock (syncLock) { return items.Count; } }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(IExtension<TOwner> item)
        {
            Requires.NotNull(item, "item");

            lock (syncLock)
            {
                items.Add(item);
            }

            // Attach runs outside the lock, after the item is listed, so an Attach that throws
            // leaves it listed; List allows duplicates, so adding one extension twice lists it and
            // attaches it twice.
            item.Attach(owner);
        }

        public bool Remove(IExtension<TOwner> item)
        {
            bool removed;
            lock (syncLock)
            {
                // List.Remove drops only the first occurrence, so an extension added twice needs
                // two Remove calls; Detach runs only when something was removed.
                removed = items.Remove(item);
            }

            if (removed)
            {
                item.Detach(owner);
            }

            return removed;
        }

        public void Clear()
        {
            List<IExtension<TOwner>> removed;
            lock (syncLock)
            {
                // Snapshot taken under the lock, so Detach runs outside it on exactly the
                // extensions cleared.
                removed = new List<IExtension<TOwner>>(items);
                items.Clear();
            }

            foreach (IExtension<TOwner> item in removed)
            {
                item.Detach(owner);
            }
        }

        public bool Contains(IExtension<TOwner> item)
        {
            lock (syncLock)
            {
                return items.Contains(item);
            }
        }

        public void CopyTo(IExtension<TOwner>[] array, int arrayIndex)
        {
            lock (syncLock)
            {
                items.CopyTo(array, arrayIndex);
            }
        }

        public TExtension Find<TExtension>()
          where TExtension : IExtension<TOwner>
        {
            // Throws InvalidOperationException when no extension of the type is attached.
            return FindAll<TExtension>().First();
        }

        public IEnumerable<TExtension> FindAll<TExtension>()
          where TExtension : IExtension<TOwner>
        {
            lock (syncLock)
            {
                // ToList runs the OfType query inside the lock; returning the lazy query would
                // read items later without it.
                return items.OfType<TExtension>().ToList();
            }
        }

        public IEnumerator<IExtension<TOwner>> GetEnumerator()
        {
            lock (syncLock)
            {
                // The enumerator walks a copy, so a foreach over the collection may add or remove
                // extensions without breaking its enumeration.
                return items.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
