/*
 * Wraps a sequence so that each enumeration runs under the read side of a shared lock.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace ALVATRO.Framework.DataExchange
{
    internal sealed class SynchronizedEnumerable<T>: IEnumerable<T>
    {
        private ReaderWriterLockSlim syncLock;
        private IEnumerable<T> original;

        internal SynchronizedEnumerable(IEnumerable<T> original, ReaderWriterLockSlim syncLock)
        {
            this.original = original;
            this.syncLock = syncLock;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Every call creates a new enumerator that takes the read lock, so the lock is held
            // per enumeration, not for the object's lifetime.
            return new SynchronizedEnumerator<T>(original.GetEnumerator(), syncLock);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
