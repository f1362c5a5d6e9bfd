using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern.Controllers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// Represents a node of a tree view presentation model.
    /// </summary>
    [Obsolete("Use ALVATRO.ToolPattern.Presentation.TreeView.TreeViewItemViewModel instead.")]
    [ExcludeFromCodeCoverage]
    public abstract class TreeViewItemDeprecatedViewModel : ViewModel
    {
        /// <summary>
        /// Setting Parent on insert and replace keeps each child's Parent pointing at the owning
        /// node, which IsExpanded relies on to expand ancestors.
        /// </summary>
        private class ItemViewModelCollection : ObservableCollection<TreeViewItemDeprecatedViewModel>
        {
            private readonly TreeViewItemDeprecatedViewModel owner;

            internal ItemViewModelCollection(TreeViewItemDeprecatedViewModel owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, TreeViewItemDeprecatedViewModel item)
            {
                // The null placeholder child is allowed through without a parent.
                if (item != null)
                {
                    item.Parent = owner;
                }

                base.InsertItem(index, item);
            }

            protected override void SetItem(int index, TreeViewItemDeprecatedViewModel item)
            {
                if (item != null)
                {
                    item.Parent = owner;
                }

                base.SetItem(index, item);
            }
        }

        private bool expanded;
        private bool selected;
        private bool loaded;

        /// <summary>
        /// Gets the parent of this item.
        /// </summary>
        public TreeViewItemDeprecatedViewModel Parent { get; private set; }

        /// <summary>
        /// Gets the children of this item.
        /// </summary>
        public ICollection<TreeViewItemDeprecatedViewModel> Items { get; private set; }

        /// <summary>
        /// Gets or sets whether this item has been expanded by the user.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return expanded;
            }

            set
            {
                // Expanding a child sets each ancestor's IsExpanded in turn, walking up until the
                // root, so a visible item never sits under a collapsed parent.
                ChangeProperty(ref expanded, value);

                if (value && Parent != null)
                {
                    // If we have expanded this item, we need to be sure the parent item has also been expanded so we can see it.
                    Parent.IsExpanded = value;
                }

                // Loading runs on any set, collapse included, but only the first time.
                EnsureLoaded();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that a node has been selected.
        /// </summary>
        public bool IsSelected
        {
            get { return selected; }
            set { ChangeProperty(ref selected, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the children have been loaded.
        /// </summary>
        public bool IsLoaded
        {
            get { return loaded; }
            private set { ChangeProperty(ref loaded, value); }
        }

        /// <summary>
        /// Initializes a new instance of the TreeViewItemViewModel class.
        /// </summary>
        protected TreeViewItemDeprecatedViewModel(IController controller)
            : base(controller)
        {
            // The collection must exist before the placeholder is added, so this order matters.
            Items = new ItemViewModelCollection(this);

            // add dummy child to be asked later whether to populate or not
            Items.Add(null);
        }


        /// <summary>
        /// Initializes a new instance of the TreeViewItemViewModel class.
        /// </summary>
        protected TreeViewItemDeprecatedViewModel(ICommandRepository commands, IController controller)
            : this(controller)
        {
            Commands = commands;
        }

        /// <summary>
        /// If not yet loaded, forces the load item.
        /// </summary>
        protected virtual void EnsureLoaded()
        {
            if (!IsLoaded)
            {
                // Clearing removes the null placeholder before real children are loaded; LoadItems
                // must not rely on it.
                Items.Clear();
                LoadItems();
                // Marked loaded only after LoadItems returns, so an exception there leaves the
                // node unloaded and retried on the next expand.
                IsLoaded = true;
            }
        }

        /// <summary>
        /// Loads the children of this item.
        /// </summary>
        protected abstract void LoadItems();
    }
}
