/*
 * Keeps named entries of data items and sends every register, request and remove through a chain
 * of container strategies before the store is changed. EntryCache maps names to DataEntry objects
 * and creates entries on first lookup. It is guarded by a ReaderWriterLockSlim that the container
 * owns and hands to it. Each public operation builds an ItemContext from the name, item, policies
 * and the entry's current elements, and passes it to each strategy in array order. It then updates
 * the cache and raises the matching event. Strategies are fixed at construction, where each is
 * initialized with the container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.DataExchange;
using ALVATRO.ToolPattern.DataExchange.Policies;
using ALVATRO.ToolPattern.DataExchange.Strategies;

namespace ALVATRO.Framework.DataExchange
{
    /// <summary>
    /// 数据容器类
    /// </summary>
    public class DataContainer : DisposableBase, IDataContainer
    {
        /// <summary>
        /// 数据条目缓存类
        /// </summary>
        private class EntryCache : IEnumerable<IDataEntry>
        {
            /// <summary>
            /// 获取或设置条目缓存类内指定名称的数据条目。
            /// </summary>
            /// <param name="name">名称值。</param>
            /// <returns>返回<see cref="DataEntry"/>。</returns>
            internal DataEntry this[string name]
            {
                // Lookup creates any missing entry, so this getter never yields null, and even a
                // request for an unknown name leaves an empty entry behind.
                get
                {
                    // Upgradeable read mode is the only read mode from which ReaderWriterLockSlim
                    // lets a thread take the write lock without releasing first; with a plain read
                    // lock the EnterWriteLock below would throw.
                    syncObject.EnterUpgradeableReadLock();
                    try
                    {
                        // Checking ContainsKey first avoids the KeyNotFoundException the
                        // dictionary indexer throws for a new name.
                        DataEntry entry = cache.ContainsKey(name) ? cache[name] : null;
                        if (entry == null)
                        {
                            // Only one thread can hold upgradeable mode at a time, and writers are
                            // shut out meanwhile, so no other thread can add or remove this name
                            // between the check and this write.
                            syncObject.EnterWriteLock();
                            try
                            {
                                entry = new DataEntry(name);
                                cache[name] = entry;
                            }
                            finally
                            {
                                syncObject.ExitWriteLock();
                            }                            
                        }
                        return entry;
                    }
                    finally
                    {
                        // Locks are released in reverse order of entry: write first, then
                        // upgradeable.
                        syncObject.ExitUpgradeableReadLock();
                    }                    
                }
            }
            /// <summary>
            /// 按名称保存的数据条目。
            /// </summary>
            private readonly Dictionary<string, DataEntry> cache=new  Dictionary<string, DataEntry>();


            /// <summary>
            /// This is the container's own lock instance, so disposing the container also disposes
            /// this one.
            /// </summary>
            private readonly ReaderWriterLockSlim syncObject;

            internal EntryCache(ReaderWriterLockSlim syncObject)
            {
                this.syncObject = syncObject;
            }

            public IEnumerator<IDataEntry> GetEnumerator()
            {
                // A snapshot is taken under the read lock so that no lock is held while the
                // caller enumerates, and the caller may index or remove names meanwhile.
                syncObject.EnterReadLock();
                try
                {
                    return cache.Values.ToList<IDataEntry>().GetEnumerator();
                }
                finally
                {
                    syncObject.ExitReadLock();
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Removing a missing name does nothing; a DataEntry handed out earlier stays usable
            /// but is no longer reachable by name, and the next lookup creates a fresh empty one.
            /// </summary>
            public void Remove(string name)
            {
                syncObject.EnterWriteLock();
                try
                {
                    cache.Remove(name);
                }
                finally
                {
                    syncObject.ExitWriteLock();
                }                
            }
        }

        /// <summary>
        /// 数据条目缓存。
        /// </summary>
        private readonly EntryCache entryCache;

        /// <summary>
        /// Created here and shared with entryCache, so the container and the cache serialize on one
        /// lock.
        /// </summary>
        private readonly ReaderWriterLockSlim syncObject = new ReaderWriterLockSlim();
        /// <summary>
        /// 获取数据容器所使用的策略。
        /// </summary>
        /// <value>
        /// 实现了<see cref="T:ALVATRO.ToolPattern.DataExchange.Strategies.IContainerStrategy" />接口的类的实例集合。
        /// </value>
        private IEnumerable<IContainerStrategy> strategies;

        /// <summary>
        /// 获取数据容器指定名称的条目。
        /// </summary>
        /// <value>
        /// <see cref="IDataEntry"/>的实例。
        /// </value>
        public IDataEntry this[string name]
        {
            get
            {
                // Null or empty names are rejected before any lock is taken.
                Requires.NotNullOrEmpty(name, "name");
                return entryCache[name];
            }
        }

        /// <summary>
        /// 当一个新的数据被注册时将触发的事件。
        /// </summary>
        public event EventHandler<RegisterEventArgs> Registered;
        /// <summary>
        /// 当请求数据时将触发的事件。
        /// </summary>
        public event EventHandler<RequestEventArgs> Requested;
        /// <summary>
        /// 当移除数据时将触发的事件。
        /// </summary>
        public event EventHandler<RemovedEventArgs> Removed;

        /// <summary>
        /// 初始化<see cref="T:ALVATRO.Framework.DataExchange.DataContainer" />的实例。
        /// </summary>
        /// <param name="strategies">
        ///  实现了<see cref="T:ALVATRO.ToolPattern.DataExchange.Strategies.IContainerStrategy" />接口的类的实例集合。
        /// </param>
        public DataContainer(IContainerStrategy[] strategies)
        {
            // The cache must exist before the strategies run, since Initialize receives this
            // container and may index it.
            entryCache = new EntryCache(syncObject);
            
            // The array is kept by reference; a null array fails in the foreach below.
            this.strategies = strategies;
            foreach (IContainerStrategy item in strategies)
            {
                // The array order used here is the same order every later operation walks.
                item.Initialize(this);
            }
        }

        /// <summary>
        ///  在一个容器的实例中注册一个<see cref="T:ALVATRO.ToolPattern.DataExchange.DataItem" />，<paramref name="dataItem" />的名称。 名称指定为参数<paramref name="name" />， 行为由一组策略： <paramref name="policies" />定义。
        /// </summary>
        /// <param name="dataItem">
        /// <see cref="T:ALVATRO.ToolPattern.DataExchange.DataItem" />类型数据项。  
        /// <see cref="T:ALVATRO.ToolPattern.DataExchange.IDataEntry" />指指定项，使用数据条目的名称。 
        /// </param>
        /// <param name="name">在容器中调用数据项的名称。</param>
        /// <param name="policies">
        /// 一个由数据条目中的<see cref="T:ALVATRO.ToolPattern.DataExchange.ItemContext" />实例指示的策略实现集
        /// </param>
        public void Register(DataItem dataItem, string name, params IContainerPolicy[] policies)
        {
            Requires.NotNull(dataItem, "dataItem");
            Requires.NotNullOrEmpty(name, "name");

            ItemContext context;
            // Indexing already creates the entry for a new name, so the context gets its existing
            // elements, or none for a first registration.
            DataEntry entry = entryCache[name] ?? new DataEntry(name);
            context = new ItemContext(name, dataItem, policies, entry.GetElements());
            foreach (IContainerStrategy item in strategies)
            {
                // Strategies run before the item is stored; if any of them throws, the cache is
                // left unchanged and no event is raised.
                item.Register(context);
            }
            // The name and item are read back from the context after the strategies ran, not from
            // the parameters, while the policies are the caller's original array.
            entryCache[context.Name].Add(context.DataItem, policies);

            // The event fires after storage, so a handler that requests this name sees the new
            // item.
            OnRegistered(new RegisterEventArgs(context.DataItem, context.Name));
        }

        /// <summary>
        /// 在数据容器的实例中，注册一个值，<paramref name="data" />, 值的名称指定为参数<paramref name="name" />。 行为由一组策略：<paramref name="policies" />定义。
        /// </summary>
        /// <param name="data">对象实例。</param>
        /// <param name="name">
        /// 数据条目的名称，<see cref="T:ALVATRO.ToolPattern.DataExchange.IDataEntry" />使用数据条目的名称。
        /// </param>
        /// <param name="policies">
        /// 一组由数据条目中的<see cref="T:ALVATRO.ToolPattern.DataExchange.ItemContext" />
        /// 的实例指示的策略实现集
        /// </param>
        public void Register(object data, string name, params IContainerPolicy[] policies)
        {
            Requires.NotNull(data, "data");
            // The raw object is wrapped here; the name is checked in the overload called next.
            DataItem dataItem = new DataItem(data);
            
            Register(dataItem, name, policies);
        }

        /// <summary>
        /// 通过容器指定名称请求数据。
        /// </summary>
        /// <param name="name">被标识的数据的名称。</param>
        /// <returns><see cref="T:ALVATRO.ToolPattern.DataExchange.DataItem" />实例集合</returns>
        public IEnumerable<DataItem> Request(string name)
        {
            Requires.NotNullOrEmpty(name, "name");

            DataEntry entry = entryCache[name] ?? new DataEntry(name);
            // The context starts with no data item, which gives strategies a slot to supply one.
            ItemContext context = new ItemContext(name, null, null, entry.GetElements());
            foreach (IContainerStrategy item in strategies)
            {
                item.Request(context);
            }

            // Requested fires before the result list is built, so items added to this entry by a
            // handler still appear in the result.
            OnRequested(new RequestEventArgs(this, name));

            // ToList returns a new list, so callers can change it without touching the entry. For
            // example, if the entry holds two items and a strategy set context.DataItem, three are
            // returned, with the strategy's item last.
            var dataItems = entry.ToList();
            if (context.DataItem != null)
            {
                dataItems.Add(context.DataItem);
            }
            return dataItems;
        }

        /// <summary>
        /// 通过容器从该容器中移除数据。
        /// </summary>
        /// <param name="name">被标识的数据的名称。</param>
        public void Remove(string name)
        {
            Requires.NotNullOrEmpty(name, "name");

            // For an unknown name, the indexer creates an empty entry that is dropped again below.
            DataEntry entry = entryCache[name] ?? new DataEntry(name);
            ItemContext context = new ItemContext(name, null, null, entry.GetElements());
            foreach (IContainerStrategy strategy in strategies)
            {
                // Strategies see the entry's elements before anything is removed.
                strategy.Remove(context);
            }
            // Every item registered under this name goes at once, not only one of them.
            entryCache.Remove(name);
            OnRemoved(new RemovedEventArgs(name));
        }

        /// <summary>
        /// 返回DataContainer实例的枚举数。
        /// </summary>
        /// <returns> <see cref="T:System.Collections.IEnumerator" />对象，可用于循环访问 <see cref="T:ALVATRO.ToolPattern.DataExchange.IDataEntry" />实现的对象集</returns>
        public IEnumerator<IDataEntry> GetEnumerator()
        {
            return entryCache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 当一个新的数据被注册时将触发的事件。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected virtual void OnRegistered(RegisterEventArgs e)
        {
            // A handler exception reaches the caller of Register after the item is already stored.
            if (Registered != null)
            {
                Registered(this, e);
            }
        }

        /// <summary>
        /// 当请求数据时将触发的事件。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected virtual void OnRequested(RequestEventArgs e)
        {
            if (Requested != null)
            {
                // A handler exception here reaches the caller of Request, and no items are
                // returned.
                Requested(this, e);
            }
        }

        /// <summary>
        /// 当移除数据时将触发的事件。
        /// </summary>
        /// <param name="e">事件参数。</param>
        protected virtual void OnRemoved(RemovedEventArgs e)
        {
            if (Removed != null)
            {
                // A handler exception here reaches the caller of Remove after the entry is already
                // gone.
                Removed(this, e);
            }
        }

        /// <summary>
        /// 释放由派生类使用的所有非托管和托管资源，这些资源要求使用可释放资源的对象。
        /// </summary>
        /// <param name="disposing">
        /// true 释放即可释放对象和非托管资源; false 只释放非托管资源。
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // After this, indexing, enumeration and every operation throw
                // ObjectDisposedException from the lock.
                syncObject.Dispose();
            }
        }

        
    }
}
