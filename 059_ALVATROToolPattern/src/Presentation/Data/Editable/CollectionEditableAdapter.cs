/*
 * Presents a wrapped ICollection<T> as an observable collection of per-item editable adapters, so
 * edits go to the adapter list first and the original stays as it was until they are committed.
 * Construction wraps each existing item through EditableFactory. Add, Remove and Clear then change
 * only the adapter list, raise CollectionChanged and, when a ChangeTracker is present, record a
 * CollectionEditTask or CollectionClearedTask that points back at this adapter. EndEdit copies the
 * adapter list back into the original in one pass, and GetCurrentData builds the current view from
 * each adapter. Every mutator returns early without effect when the original collection is
 * read-only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    /// <summary>
    /// TData is the concrete collection type and T its element type; EditableFactory fills both
    /// from the collection's runtime type.
    /// </summary>
    public class CollectionEditableAdapter<TData, T> : EditableAdapter<TData>, ICollection<EditableAdapter<T>>, INotifyCollectionChanged
        where TData : class, ICollection<T>
        where T : class
    {
        /// <summary>
        /// Name matched in InvokeMethod to redirect enumeration to the adapters.
        /// </summary>
        private const string GetEnumeratorName = "GetEnumerator";

        /// <summary>
        /// Same object as the data handed to the base constructor. Within this class only EndEdit
        /// writes it; other changes reach it through the tasks it is passed to.
        /// </summary>
        private ICollection<T> originalCollection = null;
        /// <summary>
        /// Working list behind Count, Contains, enumeration and notifications; it can differ from
        /// the original until a commit or EndEdit.
        /// </summary>
        private Collection<EditableAdapter<T>> adapters = new Collection<EditableAdapter<T>>();

        #region Event

        /// <summary>
        /// Occurs when an item is added to, or removed from the collection.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion

        #region Constructor

        public CollectionEditableAdapter(IEditableObjectContext context, TData data)
            : base(context, data)
        {
            originalCollection = data;
            Initialize();
        }

        public CollectionEditableAdapter(TData data)
            : base(data)
        {
            originalCollection = data;
            Initialize();
        }

        #endregion

        #region Method

        private void Initialize()
        {
            // A null collection gives an empty adapter, which the parent hides as null.
            if (originalCollection == null) { return; }

            // The factory closes the adapter over each item's runtime type, so an item whose type
            // is a subclass of T yields an adapter that the cast turns into null, and that item is
            // left out.
            foreach (var item in originalCollection)
            {
                EditableAdapter<T> adapter =
                    EditableFactory.CreateEditableAdapter(item, Context) as EditableAdapter<T>;
                if (adapter != null)
                {
                    adapters.Add(adapter);
                }
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                             adapters));
        }

        #region Implementation of ICollection<EditableAdapter<T>>

        /// <summary>
        /// Wraps the raw item and appends the adapter. The original is left alone here; the
        /// recorded task with isAdded true adds the item's value to it on commit.
        /// </summary>
        public void Add(T item)
        {
            if (originalCollection.IsReadOnly) { return; }

            EditableAdapter<T> adapter = EditableFactory.CreateEditableAdapter(item, Context) as EditableAdapter<T>;
            if (adapter != null)
            {
                adapters.Add(adapter);

                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                                 adapter));
                if (this.ChangeTracker != null)
                {
                    CollectionEditTask<T> change = new CollectionEditTask<T>(this,
                                                                             originalCollection,
                                                                             true,
                                                                             adapter);
                    this.ChangeTracker.AddTask(change);
                }
            }
        }

        public void Clear()
        {
            if (originalCollection.IsReadOnly) { return; }

            if (this.ChangeTracker != null)
            {
                // A snapshot is needed because the live list passed to the task is emptied just
                // below.
                ICollection<EditableAdapter<T>> removedItems = new Collection<EditableAdapter<T>>();
                foreach (var item in adapters)
                {
                    removedItems.Add(item);
                }

                CollectionClearedTask<T> change = new CollectionClearedTask<T>(adapters,
                                                                               originalCollection,
                                                                               removedItems);
                this.ChangeTracker.AddTask(change);
            }

            // A Reset notification tells bound views the list was emptied.
            adapters.Clear();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// First throws InvalidOperationException when nothing matches, and that is turned into
        /// false. Matching uses each adapter's Data.Equals, not adapter identity.
        /// </summary>
        public bool Contains(T item)
        {
            bool returnValue = false;

            try
            {
                var matchedItem = adapters.First(ap => ap.Data.Equals(item));
                if (matchedItem != null)
                {
                    returnValue = true;
                }
            }
            catch (InvalidOperationException)
            {
                returnValue = false;
            }

            return returnValue;
        }

        public int Count
        {
            get { return adapters.Count; }
        }

        public bool IsReadOnly
        {
            get { return originalCollection.IsReadOnly; }
        }

        public bool Remove(T item)
        {
            bool returnValue = false;

            if (this.originalCollection.IsReadOnly) { return false; }

            // Returns false when no adapter wraps the item, before anything is recorded or notified.
            EditableAdapter<T> matchedItem = adapters.FirstOrDefault(a => a.Data.Equals(item));
            if (matchedItem == null) { return false; }
            // The index is read before removal because the Remove notification must carry the old
            // position. For [a, b, c], removing c reports index 2, whereas after removal IndexOf
            // would give -1.
            int indexItem = adapters.IndexOf(matchedItem);

            returnValue = adapters.Remove(matchedItem);

            // The task receives this adapter as its editable collection, so a later reset re-adds
            // matchedItem through Add(EditableAdapter<T>) and raises a fresh Add notification.
            if (this.ChangeTracker != null)
            {
                CollectionEditTask<T> change = new CollectionEditTask<T>(this,
                                                                         originalCollection,
                                                                         false,
                                                                         matchedItem);
                this.ChangeTracker.AddTask(change);
            }
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                                                                          matchedItem, indexItem));

            return returnValue;
        }

        #endregion Implementation of ICollection<EditableAdapter<T>>

        #region Implementation of ICollection<EditableAdapter<T>>;

        /// <summary>
        /// Takes an already built adapter without going through the factory; CollectionEditTask
        /// uses this overload when resetting a removal or updating an addition.
        /// </summary>
        public void Add(EditableAdapter<T> item)
        {
            if (this.originalCollection.IsReadOnly) { return; }

            adapters.Add(item);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            if (this.ChangeTracker != null)
            {
                CollectionEditTask<T> change = new CollectionEditTask<T>(this, originalCollection, true, item);
                this.ChangeTracker.AddTask(change);
            }
        }

        /// <summary>
        /// Matches by adapter equality through Collection&lt;T&gt;.Contains, unlike Contains(T),
        /// which compares wrapped data.
        /// </summary>
        public bool Contains(EditableAdapter<T> item)
        {
            return adapters.Contains(item);
        }

        public void CopyTo(EditableAdapter<T>[] array, int arrayIndex)
        {
            adapters.CopyTo(array, arrayIndex);
        }

        public bool Remove(EditableAdapter<T> item)
        {
            bool returnValue = false;

            if (this.originalCollection.IsReadOnly) { return false; }

            // Collection<T>.IndexOf uses the default equality for the adapter type.
            int indexItem = adapters.IndexOf(item);
            // Returns false when the item is not in the list, before anything is recorded or notified.
            if (indexItem < 0) { return false; }

            returnValue = adapters.Remove(item);

            if (this.ChangeTracker != null)
            {
                CollectionEditTask<T> change = new CollectionEditTask<T>(this, originalCollection, false, item);
                this.ChangeTracker.AddTask(change);
            }
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                                                                          item, indexItem));

            return returnValue;
        }

        #endregion Implementation of ICollection<EditableAdapter<T>>;

        #region Implementation of IEnumerable<EditableAdapter<T>>;

        /// <summary>
        /// Both enumerators walk the adapter list, so callers see adapters rather than raw items.
        /// </summary>
        IEnumerator<EditableAdapter<T>> IEnumerable<EditableAdapter<T>>.GetEnumerator()
        {
            return adapters.GetEnumerator();
        }

        #endregion Implementation of IEnumerable<EditableAdapter<T>>;

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // With no subscriber the event field is null, so raising the event is skipped.
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, args);
            }
        }

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return adapters.GetEnumerator();
        }

        #endregion Implementation of IEnumerable

        protected override void EndEdit(object data)
        {
            // The original is rebuilt from the adapters in their current order. Anything it held
            // that no adapter wraps is dropped, and items come back unwrapped through Data.
            originalCollection.Clear();
            foreach (var item in adapters)
            {
                originalCollection.Add(item.Data);
            }

            base.EndEdit(data);
        }

        protected override bool InvokeMethod(string methodName, Type returnType, object[] args, out object result)
        {
            // A call named GetEnumerator is answered with the adapter enumerator; every other name
            // falls through to the base handling.
            if (methodName.Equals(GetEnumeratorName))
            {
                result = ((IEnumerable)this).GetEnumerator();
                return true;
            }
            return base.InvokeMethod(methodName, returnType, args, out result);
        }

        public override object GetCurrentData()
        {
            object sourceView = base.GetCurrentData();

            // When the base result is an ICollection<T>, each adapter's current view is appended
            // to it in list order; any other result is returned unchanged.
            if (sourceView is ICollection<T>)
            {
                ICollection<T> sourceCollection = sourceView as ICollection<T>;
                foreach (var item in adapters)
                {
                    sourceCollection.Add(item.GetCurrentView());
                }
            }

            return sourceView;
        }

        #endregion Method
    }
}
