#region << Using >>

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Utilities;
using System.Windows;

#endregion << Using >>

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// View model for the list of items
    /// </summary>
    public class ItemListViewModel<TItem> : ViewModelBase where TItem : IDynamicPropertyList
    {
        #region << Binders >>

        /// <summary>
        /// Notify of any changes to the list selection
        /// </summary>
        public event SelectionEventHandler SelectionHasChanged;
        #endregion << Binders >>

        #region << Private Attribute >>
        private ListCollectionView _orderedItemViewModels;
        private ObservableCollection<ItemViewModel<TItem>> _itemViewModels;
        private ItemViewModel<TItem> _selectedItemViewModel;
        private IPropertyUsage _firstDisplayedProperty;
        private ItemListModel<TItem> _model = new ItemListModel<TItem>();
         #endregion << Private Attribute >>

        #region << Method >>
        #region << Constructor >>
        /// <summary>
        /// Default contructor
        /// </summary>
        public ItemListViewModel()
        {
            _itemViewModels = new ObservableCollection<ItemViewModel<TItem>>();
            // Uses the default view of the collection. Sorting set on it applies to every binding
            // that uses the collection's default view.
            _orderedItemViewModels = CollectionViewSource.GetDefaultView(_itemViewModels) as ListCollectionView;
        }
        #endregion << Constructor >>

        #region << getter - setter >>
        /// <summary>
        /// Get the first displayed property just to use its name for view, we don't know where it comes from
        /// </summary>

        public String FirstDisplayedPropertyName
        {
            get
            {
                if (_firstDisplayedProperty == null)
                {
                    // Header used until a model with at least one item supplies a property.
                    return Translations_EN.ProductSelector_REFERENCE_COLUMN;
                }

                return _firstDisplayedProperty.Name;
            }
        }

        /// <summary>
        /// Getter of collection view for items
        /// </summary>
        public ICollectionView ItemList
        {
            get { return _orderedItemViewModels; }
        }

        /// <summary>
        /// Test if list is empty
        /// </summary>
        public Boolean IsEmpty
        {
            get
            {
                return !_itemViewModels.Any();
            }
        }

        #endregion << getter - setter >>

        /// <summary>
        /// Current item selected
        /// </summary>
        public ItemViewModel<TItem> SelectedItem
        {
            get { return _selectedItemViewModel; }
            set
            {
                // Null is ignored, so the selection cannot be cleared through this setter. The
                // previous model selection stays.
                if (value != null)
                {
                    _selectedItemViewModel = value;

                    //change model selection
                    _model.Selection =value.GetModel();
                    // Only SelectedItem is notified; SelectionHasChanged is raised by the item
                    // view models, not here.
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        /// <summary>
        /// raise events of the list
        /// </summary>
        public void raise()
        {
            // A null property name tells WPF to refresh every binding on this object.
            OnPropertyChanged(null);
        }

        /// <summary>
        /// Set our model with a new data
        /// </summary>
        /// <param name="model"></param>
        public Boolean SetModel(ItemListModel<TItem> model)
        {
            // The model is replaced on the calling thread; the view models are synced on the UI
            // thread.
            _model = model;

            Application.Current.Dispatcher.Invoke(() =>
            {
                #region << color >>

                TItem itemFirstData = _model.ItemList.FirstOrDefault();
                if (itemFirstData != null)
                {
                    // The column is taken from the first item only. If none of its properties is
                    // displayed, it falls back to "Reference".
                    _firstDisplayedProperty = itemFirstData.PropertyList.FirstOrDefault(item => item.IsDisplayed);

                    if (_firstDisplayedProperty == null)
                    {
                        _firstDisplayedProperty = itemFirstData.GetDynamicProperty("Reference");
                    }

                    OnPropertyChanged("FirstDisplayedPropertyName");

                    //sort the list otherwise they won't be sorted
                    SortDescription sort = new SortDescription("MainPropertyValue", ListSortDirection.Ascending);
                    // The sort is added once. Later calls keep the existing sort description.
                    if (_orderedItemViewModels.SortDescriptions.Any() == false)
                    {
                        _orderedItemViewModels.SortDescriptions.Add(sort);
                    }
                }
                #endregion << color >>

                #region << New Data added >>
              
                //For each item - not already in viewmodel - to add
                foreach (var item in _model.ItemList.Where(item => _itemViewModels.Any(viewModel => viewModel.GetModel().Equals(item)) == false))
                {
                    //Create a view model
                    ItemViewModel<TItem> viewModel = new ItemViewModel<TItem>(item, _firstDisplayedProperty);

                    //update the view model with the model data, pass any custom data if required
                    viewModel.SetModel(item);

                    //Add delegate
                     viewModel.SelectionHasChanged += OnSelectionChanged;
                     // Items are matched with Equals, so an item equal to one already shown is not
                     // added twice. Each added item is subscribed before it enters the list.
                     _itemViewModels.Add(viewModel);
                }

                #endregion << New data added, we may have to use deletegate to do it on RootViewModel>> 

                #region << data may be removed >>

                //For each data, if not already on list, suppress
                foreach (var toDelete in _itemViewModels.Where(viewModel => model.ItemList.Any(item => viewModel.GetModel().Equals(item)) == false).ToList())
                {
                    // Unsubscribe before removing so a dropped item no longer forwards selection
                    // events. ToList lets the loop remove from the list it reads.
                    toDelete.SelectionHasChanged -= OnSelectionChanged;
                    _itemViewModels.Remove(toDelete);
                }
                #endregion << data may be remove >>

            });
            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// Get the currently selected item
        /// </summary>
        /// <returns>From list model</returns>
        public ItemListModel<TItem> GetModel()
        {
            return _model;
        }

        protected virtual void OnSelectionChanged(object sender, object model)
        {

            if (SelectionHasChanged != null)
            {
                // Forwards the item's model, not the argument, so sender must be an ItemViewModel.
                SelectionHasChanged(this, (sender as ItemViewModel<TItem>).GetModel());
            }
        }
        #endregion << method >>
    }
}
