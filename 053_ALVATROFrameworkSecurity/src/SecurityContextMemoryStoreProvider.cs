/*
 * Keeps security contexts keyed by token Guid in one static dictionary, guarded by one static
 * ReaderWriterLockSlim, so every instance sees and locks the same store. Writes take the write
 * lock; lookups and enumerations take the read lock. Expired entries are swept out only when Store
 * runs, and the authenticator removes an entry when it finds it expired.
 */
namespace ALVATRO.Framework.Security
{
    using System;
    using System.Collections.Generic;
    using System.IdentityModel.Tokens;
    using System.Threading;
    using System.Linq;


    using Exceptions;
    using ToolPattern.ComponentModel;
    using ToolPattern.Security;


    public class SecurityContextMemoryStoreProvider : DisposableBase, ISecurityContextStoreProvider
    {
        #region Locks

        /// <summary>
        /// The lock is static because the dictionary it guards is static.
        /// </summary>
        private static readonly ReaderWriterLockSlim storeLock = new ReaderWriterLockSlim();

        #endregion
             
        /// <summary>
        /// The dictionary is static, so it is shared by every instance, and every instance takes
        /// the shared static store lock.
        /// </summary>
        private static System.Collections.Generic.Dictionary<System.Guid, ContextStoreEntry> contextStore = new Dictionary<Guid, ContextStoreEntry>();


        public void Store(SecurityToken token, ISecurityContext context, IAuthenticationCredentials credentials, DateTime validTo)
        {
            ToolPattern.Requires.NotNull(token, "token");
            ToolPattern.Requires.NotNull(context, "context");
            

            var tokenId = new Guid(token.Id);
            storeLock.EnterWriteLock();
            try
            {
                // The sweep needs the write lock already held, so it must stay inside this try
                // block.
                this.RemoveInvalidContexts();

                // Add throws ArgumentException for an id already stored. A renewed token keeps its
                // id, so its old entry must be removed, or have expired and been swept, before it
                // is stored again.
                contextStore.Add(tokenId, new ContextStoreEntry(context, credentials, validTo));
            }
            finally
            {
                storeLock.ExitWriteLock();
            }
        }
        
        public void Remove(Guid tokenId)
        {
            storeLock.EnterWriteLock();
            try
            {
                contextStore.Remove(tokenId);
            }
            finally
            {
                storeLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// This runs only from Store, under the write lock. ToArray snapshots the keys so removal
        /// does not break the loop. For example, an entry with ValidTo 09:00 is dropped at 09:30,
        /// and null entries are skipped.
        /// </summary>
        private void RemoveInvalidContexts()
        {
            var now = DateTime.UtcNow;
            foreach (var tokenId in contextStore.Keys.ToArray())
            {
                var storeDetails = contextStore[tokenId];
                if (storeDetails != null && storeDetails.ValidTo < now)
                {
                    contextStore.Remove(tokenId);
                }
            }
        }

        public ContextStoreEntry GetStoredEntry(SecurityToken token)
        {
            ToolPattern.Requires.NotNull(token, "token");

            var tokenId = new Guid(token.Id);
            return this.GetStoredEntry(tokenId);
        }

        /// <summary>
        /// The existence check and the lookup run under one read lock, so no writer can remove the
        /// entry between them.
        /// </summary>
        public ContextStoreEntry GetStoredEntry(Guid tokenId)
        {
            ContextStoreEntry entry = null;

            storeLock.EnterReadLock();
            try
            {
                if (!contextStore.ContainsKey(tokenId))
                {
                    return null;
                }

                entry = contextStore[tokenId];
            }
            finally
            {
                storeLock.ExitReadLock();
            }

            return entry;
        }

        public IEnumerable<Guid> GetAllKeys()
        {
            storeLock.EnterReadLock();
            try
            {
                // The copy lets the caller enumerate after the lock is released.
                return contextStore.Keys.ToArray();
            }
            finally
            {
                storeLock.ExitReadLock();
            }
        }

        /// <summary>
        /// As an iterator, this takes the read lock only when enumeration starts and keeps it until
        /// enumeration ends or the enumerator is disposed. Store or Remove called on the same
        /// thread in the meantime throws LockRecursionException.
        /// </summary>
        public IEnumerable<ContextStoreEntry> GetAllEntries()
        {
            storeLock.EnterReadLock();
            try
            {
                foreach (var entry in contextStore)
                {
                    yield return entry.Value;
                }
            }
            finally
            {
                storeLock.ExitReadLock();
            }
        }

        public bool ContainsContext(Guid tokenId)
        {
            // Reads under the shared read lock.
            storeLock.EnterReadLock();
            try
            {
                return contextStore.ContainsKey(tokenId);
            }
            finally
            {
                storeLock.ExitReadLock();
            }
        }
    }
}
