/*
 * Mirrors the item packages of a package-list model as an ordered collection of
 * ItemPackageViewModel children and tracks which child is selected. Update reconciles the
 * collection with Data.Items on the UI thread, comparing by reference: it adds missing packages at
 * their model position and drops ones no longer present. Children come from a virtual factory that
 * passes the selection delegate straight through and routes deletes to OnSubItemPackageDeleted,
 * which removes the package from both model and collection before telling the owner. SelectItem
 * and the SelectedItemPackageViewModel setter change the selection and report changes through the
 * owner's selection delegate.
 */
#region << Using >>

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.Common.Utilities;
using System.Windows;

#endregion

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// View model mirroring the model data in the object's hierarchy
    /// CANNOT USE GENERIC dynamicIItemTemplate Item list :generic has no sense for item package
    /// </summary>
    public class ItemPackageListViewModel<TData> : ViewModelBase<TData> where TData : class,IItemPackageList
    {
        #region << Private Attribute >>
        /// <summary>
        /// Starts as null and is changed only through SelectedItemPackageViewModel, which fires the
        /// selection delegate.
        /// </summary>
        private ItemPackageViewModel _selectedViewModel;

        private ItemPackageDelegate _selectionChangedDelegate;
        private ItemPackageDelegate _deleteDelegate;
        /// <summary>
        /// Given to children instead of _deleteDelegate, so this list updates its model and
        /// collection before passing the deletion on.
        /// </summary>
        private ItemPackageDelegate _internalDeleteDelegate;

        private ObservableCollection<ItemPackageViewModel> _itemPackageViewModels = new ObservableCollection<ItemPackageViewModel>();
        /// <summary>
        /// Both default to true and are not copied to children; the factory sets each child's flags
        /// from the settings.
        /// </summary>
        private bool _canEditQuantity = true;
        private bool _canDelete = true;
        #endregion << Private Attribute >>

        #region << Method >>

        #region << Constructor >>

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="model"></param>
        /// <param name="selectionChangedDelegate"></param>
        /// <param name="deleteDelegate"></param>
        public ItemPackageListViewModel(TData model, ItemPackageDelegate selectionChangedDelegate, ItemPackageDelegate deleteDelegate)
            : base(model)
        {
            _selectionChangedDelegate = selectionChangedDelegate;
            _deleteDelegate = deleteDelegate;

            // Must be set before the Update call below, since the factory hands it to every child
            // it creates.
            _internalDeleteDelegate = OnSubItemPackageDeleted;

            _selectedViewModel = null;

            Update();
        }

        #endregion << Constructor >>

        #region << getter - Setter >>
        /// <summary>
        /// selection changed getter
        /// </summary>
        protected ItemPackageDelegate SelectionChangedDelegate
        {
            get { return _selectionChangedDelegate; }
        }

        /// <summary>
        /// getter for subItem deleted treatment
        /// </summary>
        protected ItemPackageDelegate SubItemDeletedDelegate
        {
            get { return _internalDeleteDelegate; }
        }

        /// <summary>
        /// getter for Item deleted treatment
        /// </summary>
        protected ItemPackageDelegate ItemDeletedDelegate
        {
            get { return _deleteDelegate; }
        }
        #endregion << getter - Setter >>

        /// <summary>
        /// Suppress a child a from parent
        /// </summary>
        /// <param name="viewModel"></param>
        private void OnSubItemPackageDeleted(ItemPackageViewModel viewModel)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The package is removed from the model as well as from the collection, so a later
                // Update will not re-create it.
                Data.RemovePackage(viewModel.Data);
                _itemPackageViewModels.Remove(viewModel);
                OnPropertyChanged("HasSubItem");
                OnPropertyChanged("ItemPackageViewModels");

                if (_deleteDelegate != null)
                {
                    // The owner is called last, after both removals and notifications, still
                    // inside the dispatcher call.
                    _deleteDelegate(viewModel);
                }
            });
        }


        /// <summary>
        /// Create accurate subitemvieweModel
        /// </summary>
        protected virtual ItemPackageViewModel CreateSubItemPackageViewModel(IItemPackage model)
        {
            // Delete and quantity editing come from global settings, and quantity editing needs
            // both flags: CanEditSubPackageQuantity true with DisplaySubProfileQuantity false
            // gives false. Subclasses can override this to build a different child.
            return new ItemPackageViewModel(model, _selectionChangedDelegate, _internalDeleteDelegate)
            {
                CanDelete = ProductSelectorManager.Instance.Settings.CanDeleteSubPackage,
                CanEditQuantity = ProductSelectorManager.Instance.Settings.CanEditSubPackageQuantity && ProductSelectorManager.Instance.CatalogSettings.DisplaySubProfileQuantity
            };
        }

        /// <summary>
        /// Data model has been updated
        /// </summary>
        public override void Update()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {

                //Add New Item in Data
                List<IItemPackage> localItems = Data.Items.ToList();

                // The loop walks localItems, not the collection, so inserting during it is
                // allowed, and != on interface types compares references. Because insertion
                // follows model order, each index is within range: Items [A,B] with children [C]
                // becomes [A,C], then [A,B,C], and the removal below leaves [A,B].
                foreach (var item in localItems.Where(item => _itemPackageViewModels.All(viewModel => viewModel.Data != item)))
                {
                    _itemPackageViewModels.Insert(localItems.IndexOf(item), CreateSubItemPackageViewModel(item));
                }

                //Remove item no more in Data
                foreach (var staleViewModel in _itemPackageViewModels.Where(viewModel => localItems.All(item => viewModel.Data != item)).ToList())
                {
                    // ToList on the query above takes a snapshot first, so removing while
                    // iterating does not break the enumeration.
                    _itemPackageViewModels.Remove(staleViewModel);
                }

                // Both notifications are raised on every Update, even when nothing changed.
                OnPropertyChanged("ItemPackageViewModels");
                OnPropertyChanged("HasSubItem");

            });
        }

        /// <summary>
        /// Select the item package
        /// </summary>
        /// <param name="itemPackage"></param>
        public void SelectItem(IItemPackage itemPackage)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Looks up by reference; a package that is not listed, or null, falls back to the
                // first child, or to null when the list is empty.
                var foundItem = _itemPackageViewModels.FirstOrDefault(vm => vm.Data == itemPackage);

                if (foundItem != null)
                {
                    SelectedItemPackageViewModel = foundItem;
                }
                else
                {
                    SelectedItemPackageViewModel = _itemPackageViewModels.FirstOrDefault();
                }

                // Raised again unconditionally, since the setter notifies only when the selection
                // actually changes.
                OnPropertyChanged("SelectedItemPackageViewModel");
                OnPropertyChanged("HasSubItem");
            });

        }

        #region << getter - Setter >>

        /// <summary>
        /// "HasSubItem" getter
        /// </summary>
        public Boolean HasSubItem
        {
            // Recomputed on each read, so whoever changes the collection must raise HasSubItem, as
            // Update, SelectItem and the delete handler do.
            get { return _itemPackageViewModels.Count() != 0; }
        }

        /// <summary>
        /// "CanDelete" getter
        /// </summary>
        public virtual Boolean CanDelete
        {
            get
            {
                return _canDelete;
            }
            set
            {
                // Notifies only on a real change; setting the same value again raises nothing.
                if (_canDelete != value)
                {
                    _canDelete = value;
                    OnPropertyChanged("CanDelete");
                }
            }
        }

        /// <summary>
        /// "CanEditQuantity" getter
        /// </summary>
        public virtual Boolean CanEditQuantity
        {
            get
            {
                return _canEditQuantity;
            }
            set
            {
                if (_canEditQuantity != value)
                {
                    _canEditQuantity = value;
                    OnPropertyChanged("CanEditQuantity");
                }
            }
        }

        /// <summary>
        /// "ItemPackageViewModels" getter
        /// </summary>
        public ObservableCollection<ItemPackageViewModel> ItemPackageViewModels
        {
            get { return _itemPackageViewModels; }
        }

        /// <summary>
        /// "SelectedItemPackageViewModel" setter
        /// </summary>
        public ItemPackageViewModel SelectedItemPackageViewModel
        {
            get
            {
                return _selectedViewModel;
            }

            set
            {
                // Compared by reference; setting null after a selection also fires the delegate,
                // passing null.
                if (value != _selectedViewModel)
                {
                    _selectedViewModel = value;

                    if (_selectionChangedDelegate != null)
                    {
                        // The owner's delegate runs before PropertyChanged, so its handler sees
                        // the new selection before the view does.
                        _selectionChangedDelegate(_selectedViewModel);
                    }
                    OnPropertyChanged("SelectedItemPackageViewModel");
                }
            }
        }
        #endregion << getter - Setter >>
        #endregion << Method >>

    }
}
