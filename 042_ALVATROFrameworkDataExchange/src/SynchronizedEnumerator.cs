/*
 * Wraps an enumerator so that it holds a read lock from construction until disposal. Writers using
 * the same lock are blocked while it is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace ALVATRO.Framework.DataExchange
{
    internal sealed class SynchronizedEnumerator<T> : IEnumerator<T>
    {
        private ReaderWriterLockSlim syncLock;
        private IEnumerator<T> original;

        internal SynchronizedEnumerator(IEnumerator<T> original, ReaderWriterLockSlim syncLock)
        {
            this.syncLock = syncLock;
            this.original = original;
            // The lock is taken at creation, so it must be released by Dispose on this same
            // thread, because ReaderWriterLockSlim locks belong to the thread that took them.
            syncLock.EnterReadLock();
        }

        public T Current
        {
            get { return original.Current; }
        }

        public void Dispose()
        {
            // A foreach loop calls this when it ends.
            syncLock.ExitReadLock();
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            return original.MoveNext();
        }

        public void Reset()
        {
            original.Reset();
        }
    }
}
