using System;
using System.Linq;
using System.Collections.Generic;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Presentation.BusinessControllers
{
    // Represents an abstract business controller.
    public abstract class BusinessController : Controller
    {
        readonly object syncLock = new Object();
        readonly TokenCache cache = new TokenCache();

        protected BusinessController(WorkItem workItem)
            : base(workItem)
        {
        }

        /// <summary>
        /// Configure always runs before Start, and overrides can rely on that order.
        /// </summary>
        public override void Execute()
        {
            Configure();
            Start();
        }

        // Called to configure elements such as commands, UI contexts or extensions.
        protected virtual void Configure()
        {
        }

        // Called to start the controller.
        protected virtual void Start()
        {
        }

        // Gets the shared data token for the specified token identifier.
        protected DataToken<T> GetSharedDataToken<T>(string tokenID, Func<DataToken<T>, T> dataCallback)
        {
            // Returns the live token for tokenID if one is still referenced, otherwise creates and
            // caches a new one. An existing token takes the new callback, so the last caller's
            // callback applies to every holder.
            DataToken<T> dataToken = null;
            lock (syncLock)
            {
                if (!cache.Get(tokenID, out dataToken))
                {
                    dataToken = new DataToken<T>(tokenID, dataCallback);
                    cache.Add(tokenID, dataToken);
                }
                else
                    dataToken.DataCallback = dataCallback;
            }
            return dataToken;
        }

        // Gets a transient data token.
        protected DataToken<T> GetTransientDataToken<T>(Func<DataToken<T>, T> dataCallback)
        {
            // Not cached. Each call returns a separate token, and every such token has the ID
            // "transient".
            return new DataToken<T>("transient", dataCallback);
        }

        // Gets the data token for the specified token identifier.
        protected DataToken<T> FetchDataToken<T>(string tokenID)
        {
            // Returns null when no token was ever created for tokenID or when the cached one has
            // been collected.
            DataToken<T> dataToken = null;
            lock (syncLock)
            {
                cache.Get(tokenID, out dataToken);
            }
            return dataToken;
        }

        protected override void Dispose(bool disposing)
        {
        }

        // Represents an async Token resolver for this controller
        // This will cache a weak reference of Tokens, so
        // to work properly, a hard reference must be kept in memory,
        // elsewhere
        private class TokenCache
        {
            // Tries to get a token from cache. Returns false otherwise
            internal bool Get<T>(string tokenID, out DataToken<T> dataToken)
            {
                dataToken = null;
                lock (syncLock)
                {
                    WeakReference weakRef = null;
                    if (dataTokens.TryGetValue(tokenID, out weakRef) && weakRef.IsAlive)
                    {
                        // The cast throws if the token under this ID was created with a different
                        // T.
                        dataToken = (DataToken<T>)weakRef.Target;
                        return true;
                    }
                    return false;
                }
            }


            internal void Add<T>(string tokenID, DataToken<T> dataToken)
            {
                lock (syncLock)
                {
                    // Prunes collected entries first, so Dictionary.Add does not throw on an ID
                    // whose earlier token has died.
                    RemoveDanglingTokens();
                    dataTokens.Add(tokenID, new WeakReference(dataToken));
                }
            }

            internal void Remove(string tokenID)
            {
                lock (syncLock)
                {
                    dataTokens.Remove(tokenID);
                }
            }

            // Garbage Collect dangling Tokens mechanism
            private void RemoveDanglingTokens()
            {
                // ToList snapshots the entries so that removal does not break the enumeration.
                foreach (var kp in dataTokens.Where(t => !t.Value.IsAlive).ToList())
                {
                    dataTokens.Remove(kp.Key);
                }
            }


            private Dictionary<string, WeakReference> dataTokens = new Dictionary<string, WeakReference>();
            private Object syncLock = new Object();
        }
    }
}
