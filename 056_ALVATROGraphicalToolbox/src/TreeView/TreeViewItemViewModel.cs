/*
 * Models a tree of view model nodes in which each node owns a child collection that keeps every
 * child's Parent pointing back at that node. Children load eagerly or on demand: while a node is
 * unloaded its collection holds a single null placeholder, and setting IsLoaded to true clears it
 * and calls OnLoadItems so a subclass can fill it. Expanding a node loads it and expands every
 * ancestor. Inserting, replacing, adding a range, removing or clearing marks the owner as loaded,
 * and the insert paths reject any item that would form a cycle and detach it from its previous
 * parent first.
 */
namespace ALVATRO.GraphicalToolbox.TreeView
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.Presentation.ViewModels;
    
    public abstract class TreeViewItemViewModel: ViewModel, IDisposable
    {
        #region Properties
        
        private TreeViewItemViewModel parent;
        public TreeViewItemViewModel Parent
        {
            get { return this.parent; }
            // Only the child collection assigns this, so a node's Parent always names the node
            // whose Items contain it, or null once it is detached.
            private set 
            {
                if (object.ReferenceEquals(this, value))
                    throw ExceptionBuilder.ArgumentNotValid("value", Messages.TreeViewItemParentError);

                this.parent = value;
                this.OnPropertyChanged();
            }
        }
        
        private readonly TreeViewItemCollection items;
        public TreeViewItemCollection Items
        {
            get { return this.items; }
        }

        private bool lazyLoad;

        /// <summary>
        /// Nullable so that the first assignment always runs, even false: with lazyLoad, null to
        /// false inserts the placeholder.
        /// </summary>
        private bool? loaded;
        public bool IsLoaded
        {
            get { return this.loaded.HasValue && this.loaded.Value; }
            set 
            {
                if (this.loaded != value)
                {
                    this.loaded = value;
                    if (this.loaded.Value)
                    {
                        // Clears the placeholder before OnLoadItems runs, so a subclass fills an
                        // empty collection.
                        this.items.ResetLoad();
                        this.OnLoadItems();
                    }
                    else
                        this.items.ResetUnload();
                    
                    this.OnPropertyChanged();
                }
            }
        }

        private bool dispose;
        private bool expanded;
        public bool IsExpanded
        {
            get { return this.expanded; }
            set
            {
                // No change check: every assignment raises OnExpandedChanged and PropertyChanged,
                // and true loads this node. Collapsing affects neither parent nor children.
                this.expanded = value;
                if (value)
                {
                    this.IsLoaded = true;
                    // Recurses upward, so expanding a deep node opens every ancestor up to the
                    // root.
                    if (this.parent != null)
                        this.parent.IsExpanded = true;
                }
                
                this.OnExpandedChanged();
                this.OnPropertyChanged();
            }
        }
        
        private bool selected;
        public bool IsSelected
        {
            get { return this.selected; }
            set
            {
                this.selected = value;
                this.OnSelectedChanged();
                this.OnPropertyChanged();
            }
        }

        private string id;
        public string Id
        {
            get { return this.id; }
            set
            {
                this.id = value;
                this.OnPropertyChanged();
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// lazyLoad decides whether InitializeComponent leaves the node unloaded, and dispose
        /// decides whether Dispose also disposes the children.
        /// </summary>
        protected TreeViewItemViewModel(IController controller, bool lazyLoad = false, bool dispose = true)
            :base(controller)
        {
            this.dispose = dispose;
            this.lazyLoad = lazyLoad;
            this.items = new TreeViewItemCollection(this);
        }

        #endregion
        #region Methods
        
        //->Initialize
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.IsLoaded = !this.lazyLoad;
        }

        /// <summary>
        /// Runs each time IsLoaded goes from unset or false to true, after the collection has been
        /// emptied.
        /// </summary>
        protected virtual void OnLoadItems()
        {
        }

        protected virtual void OnExpandedChanged()
        { }

        protected virtual void OnSelectedChanged()
        { }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.dispose)
                {
                    // Disposes over a snapshot of the children.
                    foreach (TreeViewItemViewModel viewModel in this.Items.ToArray())
                        viewModel.Dispose();
                }
                
                // Afterwards a loaded node is left empty and an unloaded node holds only the
                // placeholder again, with the former children detached.
                if (this.IsLoaded)
                    this.items.ResetLoad();
                else
                    this.items.ResetUnload();
            }
        }
        #endregion

        #region CLASS: TreeViewItemCollection
        
        public class TreeViewItemCollection: ObservableCollection<TreeViewItemViewModel>
        {
            private readonly TreeViewItemViewModel owner;

            internal TreeViewItemCollection(TreeViewItemViewModel owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, TreeViewItemViewModel item)
            {
                Requires.NotNull(item, "item");
                
                this.Validate(item);
                // Setting IsLoaded may clear the placeholder and shrink the list. A call that
                // appended at the old end is moved to the new end: unloaded, Count 1, Add gives
                // InsertItem(1, x), loading empties the list, and the index becomes 0.
                int count = this.Count;
                this.owner.IsLoaded = true;
                if (index == count)
                    index = this.Count;

                if (item.Parent != null)
                {
                    // Moving an existing child to the end: the removal below shortens the list by
                    // one. With [a, b], Add(a) gives index 2, so it becomes 1 and the result is
                    // [b, a].
                    if (object.ReferenceEquals(item.Parent, owner) && index == this.Count)
                        index--;
                    
                    // Goes through RemoveItem on the old collection, which sets Parent to null
                    // before it is set to the owner.
                    item.Parent.Items.Remove(item);
                }
                item.Parent = this.owner; 
                base.InsertItem(index, item);
            }

            protected override void SetItem(int index, TreeViewItemViewModel item)
            {
                Requires.NotNull(item, "item");
                
                this.Validate(item);
                this.owner.IsLoaded = true;

                if (item.Parent != null)
                {
                    // When the item already belongs to this collection and the target is the last
                    // slot, the index drops by one to allow for the removal below.
                    if (object.ReferenceEquals(item.Parent, owner) && index == this.Count - 1)
                        index--;
                    
                    item.Parent.Items.Remove(item);
                }
                item.Parent = this.owner;
                base.SetItem(index, item);
            }

            public void AddRange(System.Collections.Generic.IEnumerable<TreeViewItemViewModel> collection)
            {
                Requires.NotNullOrNullElements(collection, "collection");
                
                // Snapshot taken once. All items are validated before anything changes, so a cycle
                // throws with the collection untouched.
                TreeViewItemViewModel[] items = collection.ToArray();
                foreach (var item in items)
                {
                    this.Validate(item);
                }

                // Throws if the collection is being changed from inside one of its own
                // CollectionChanged handlers, since the inner list is written directly below.
                this.CheckReentrancy();
                this.owner.IsLoaded = true;
                foreach (var item in items)
                {
                    if (item.Parent != null)
                        item.Parent.Items.Remove(item);
                    
                    item.Parent = this.owner;
                    // Goes straight to the inner list, skipping InsertItem and its per-item
                    // events. A single Reset event for all items is raised below.
                    this.Items.Add(item);
                }
                    

                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Count"));
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
                this.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
                        System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }

            /// <summary>
            /// Walks from the owner up through its ancestors and throws if the item is the owner or
            /// any ancestor. For example, adding the root under its own grandchild fails.
            /// </summary>
            private void Validate(TreeViewItemViewModel item)
            {
                TreeViewItemViewModel parent = this.owner;
                while (parent != null)
                {
                    if (object.ReferenceEquals(parent, item))
                        throw ExceptionBuilder.ArgumentNotValid("value", 
                        Messages.TreeViewItemParentPathError);

                    parent = parent.Parent;
                }
            }
            
            /// <summary>
            /// Detaches each child, skipping the null placeholder, then raises a single Reset
            /// through the base clear.
            /// </summary>
            private void PrivateClear()
            {
                foreach (TreeViewItemViewModel item in this.Items.ToArray())
                {
                    if (item != null)
                        item.Parent = null;
                }
                
                base.ClearItems();
            }
            
            protected override void ClearItems()
            {
                this.PrivateClear();
                // When the node was unloaded, this loads it again, clearing the collection and
                // calling OnLoadItems, which may refill it.
                this.owner.IsLoaded = true;
            }
            
            protected override void RemoveItem(int index)
            {
                // The item may be the null placeholder, which has no Parent to reset.
                var item = this.Items[index];
                if (item != null)
                    item.Parent = null;
                base.RemoveItem(index);
                // Removing the placeholder of an unloaded node therefore triggers loading.
                this.owner.IsLoaded = true;
            }

            //->Unload
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            internal void ResetUnload()
            {
                this.PrivateClear();
                // Calls the base insert, bypassing the null check and load marking in the
                // override, so the null placeholder can be stored.
                base.InsertItem(0, null);
            }
            
            //->Load
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            internal void ResetLoad()
            {
                this.PrivateClear();
            }
        }
        #endregion
    }
}
