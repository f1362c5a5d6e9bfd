/*
 * Keeps a named list of data items, each paired with its container policies, and guards the list
 * with a reader-writer lock. Adding wraps the item and policies in a private element that inserts
 * itself through the owner's write-locked Add. Both ways of reading, plain enumeration and
 * GetElements, hand out enumerators that hold the read lock until they are disposed. So a writer
 * waits until every open enumeration on other threads has been disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;

namespace ALVATRO.Framework.DataExchange
{
    internal class DataEntry : DisposableBase, IDataEntry
    {
        /// <summary>
        /// Pairs one item with its policies; Attach puts the element into the owner's list and
        /// Detach takes it out, each under the owner's write lock.
        /// </summary>
        private class EntryElement
        {
            private DataEntry owner;

            internal DataItem DataItem { get; private set; }
            internal IEnumerable<IContainerPolicy> Policies { get; private set; }

            internal EntryElement(DataItem dataItem, IEnumerable<IContainerPolicy> policies)
            {
                DataItem = dataItem;
                Policies = policies;
            }

            internal void Attach(DataEntry owner)
            {
                this.owner = owner;
                owner.Add(this);
            }

            internal void Detach(DataEntry owner)
            {
                owner.Remove(this);
            }
        }

        public string Name { get; private set; }

        /// <summary>
        /// Newest element first, because Add inserts at index 0; all access goes through syncLock.
        /// </summary>
        private readonly IList<EntryElement> elements = new List<EntryElement>();
        private ReaderWriterLockSlim syncLock;

        internal DataEntry(string name)
        {
            Name = name;
            syncLock = new ReaderWriterLockSlim();
        }

        internal void Add(DataItem dataItem, IEnumerable<IContainerPolicy> policies)
        {
            var entry = new EntryElement(dataItem, policies);
            entry.Attach(this);
        }

        internal IEnumerable<DataEntryElement> GetElements()
        {
            // The Select is lazy, so DataEntryElement copies are built while the read lock is
            // held, at enumeration time rather than at this call.
            return new SynchronizedEnumerable<DataEntryElement>(elements.Select(e => new DataEntryElement(e.DataItem, e.Policies)), syncLock);
        }

        private void Add(EntryElement element)
        {
            syncLock.EnterWriteLock();
            try
            {
                // Inserting at 0 makes enumeration return the most recently added item first, e.g.
                // adding A then B yields B, A.
                elements.Insert(0, element);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        private void Remove(EntryElement element)
        {
            syncLock.EnterWriteLock();
            try
            {
                elements.Remove(element);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        public IEnumerator<DataItem> GetEnumerator()
        {
            // The caller must dispose the enumerator (foreach does this) to release the read lock.
            // Calling Add on the same thread while it is still open would ask for the write lock
            // while holding the read lock, which a default ReaderWriterLockSlim rejects.
            return new SynchronizedEnumerator<DataItem>(elements.Select(e => e.DataItem).GetEnumerator(), syncLock);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                syncLock.Dispose();
                syncLock = null;
            }
        }
    }
}
