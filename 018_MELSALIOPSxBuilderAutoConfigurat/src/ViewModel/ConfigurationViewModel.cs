/*
 * Shows a control unit configuration as two linked collections: one view model per configured
 * area, and a flat list of category rows in which each group row is followed by its category rows.
 * SetData matches existing area view models to the new model by position and name, then adds view
 * models for areas not yet shown, and calls the base SetData last. Areas whose model is not
 * visible are kept in a separate hidden list. When built with listenAreaVisibility,
 * OnAreaVisibilityChanged moves them between the two lists whenever the model's update delegate
 * fires. With nested associations, each area gets its own child ConfigurationViewModel limited to
 * that area.
 */
#region NAMESPACES

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using MELSALIO.Common.CustomControls;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Resources;
using IConfigurationItem = MELSALIO.PSxBuilder.Interface.Catalog.IConfigurationItem;
#endregion

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    public partial class ConfigurationViewModel : ViewModelBase<IControlUnitConfiguration>, IExtendedDataGridViewModel, IAutomaticConfigurationViewModel
    {
        /// <summary>
        /// When set, SetData adds a view model only for this area, which is how nested view models
        /// show a single area.
        /// </summary>
        private IAreaConfiguration _uniqueAreaModel;

        /// <summary>
        /// Filled on the first call to GetCurrentStatistics and reused after that.
        /// </summary>
        private IConfigurationStatistics _statistics;
        private PACCatalog _catalog;
        /// <summary>
        /// Flat row list: ToggleRowGroupVisibility and IsGroupVisible treat the rows after a group
        /// row, up to the next group row, as that group's members.
        /// </summary>
        private ObservableCollection<IConfigurationItemViewModel> _categoryViewModels = new ObservableCollection<IConfigurationItemViewModel>();
        private ObservableCollection<AreaViewModel> _areaViewModels = new ObservableCollection<AreaViewModel>();
        /// <summary>
        /// Areas taken out of the displayed collection but kept alive so they can be shown again
        /// without being rebuilt; each SetData disposes and clears them.
        /// </summary>
        private List<AreaViewModel> _hiddenAreaViewModels = new List<AreaViewModel>();
        private ICommand _toggleGroupVisibilityCommand;

        /// <summary>
        /// Static, so every instance shares one builder; statistics come from the builder's current
        /// control unit, not from Data.
        /// </summary>
        private static IConfigurationBuilder _builder = MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;

        /// <summary>
        /// When true, the model's UpdateDelegate is wired to OnAreaVisibilityChanged; nested view
        /// models are always created with false.
        /// </summary>
        private bool _listenAreaVisibility;

        /// <summary>
        /// An area gets a view model only if some allowed association names it; the same set limits
        /// which field associations are added.
        /// </summary>
        private IEnumerable<IFieldAssociation> _allowedAssociations;
        /// <summary>
        /// When not null, each added area gets a child ConfigurationViewModel built from the nested
        /// associations whose Area matches that area's name.
        /// </summary>
        private IEnumerable<IFieldAssociation> _nestedAssociations;

        private CategoryVisibilityDelegate _isCategoryVisibleDelegate;
        private CategoryGroupVisibilityDelegate _isGroupVisibleDelegate;

        public delegate void CallBackFunction();

        /// <summary>
        /// Last dictionary given to ApplyGridProfile, keyed by category name.
        /// </summary>
        private Dictionary<string, IEnumerable<MELSALIO.Common.Interface.Product.IProduct>> _currentAllowedProducts;

        /// <summary>
        /// Every field is assigned before the final SetData call, because SetData reads the listen
        /// flag, both association sets and the unique area.
        /// </summary>
        public ConfigurationViewModel(IControlUnitConfiguration model, IEnumerable<IFieldAssociation> allowedAssociations,
            bool listenAreaVisibility = false, IEnumerable<IFieldAssociation> nestedAssociations = null, IAreaConfiguration uniqueAreaModel = null)
            : base(model)
        {
            _catalog = MELSALIO.Common.ProductCatalog.Catalog.CatalogManager.Instance.GetCatalog<PACCatalog>();
            _toggleGroupVisibilityCommand = new GenericRelayCommand<CategoryGroupViewModel>(ToggleRowGroupVisibility, CanToggleRowGroupVisibility);
            _listenAreaVisibility = listenAreaVisibility;
            _allowedAssociations = allowedAssociations;
            _nestedAssociations = nestedAssociations;

            _isCategoryVisibleDelegate = IsCategoryVisible;
            _isGroupVisibleDelegate = IsGroupVisible;

            _uniqueAreaModel = uniqueAreaModel;

            SetData(model);
        }

        /// <summary>
        /// Finalizer: through OnDispose it detaches the update delegate from the model when
        /// listening.
        /// </summary>
        ~ConfigurationViewModel()
        {
            OnDispose();
        }

        /// <summary>
        /// Asks for confirmation first; No, which is also the default button, leaves everything
        /// unchanged. The area is matched by reference against the displayed collection only, so an
        /// area in the hidden list is not removed here.
        /// </summary>
        public void RemoveAreaViewModel(IAreaConfiguration area)
        {
            string message = string.Format(Translations_EN.AutoConfiguration_REMOVE_AREA_CONFIRMATION, area.AreaName);
            MessageBoxResult result = MessageBox.Show(message, "Confirmation", MessageBoxButton.YesNo,
                MessageBoxImage.Question, MessageBoxResult.No);

            if (result == MessageBoxResult.No)
            {
                return;
            }

            AreaViewModel viewModel =
                _areaViewModels.FirstOrDefault(item => item.Data == area);
            if (viewModel != null)
            {
                RemoveSpecifiedArea(viewModel);
            }
        }
        /// <summary>
        /// Removes the area from the displayed collection, disposes it and refreshes all area and
        /// category rows.
        /// </summary>
        private void RemoveSpecifiedArea(AreaViewModel area)
        {
            if (area == null) return;
            _areaViewModels.Remove(area);
            area.Dispose();
            UpdateItemViewModels();
        }


        public ObservableCollection<IConfigurationItemViewModel> CategoryViewModels
        {
            get { return _categoryViewModels; }
        }

        public ObservableCollection<AreaViewModel> AreaViewModels
        {
            get { return _areaViewModels; }
        }

        public IConfigurationStatistics GetCurrentStatistics()
        {
            return _statistics ?? (_statistics = _builder.GetControlUnitStatistics(_builder.CurrentControlUnit));
        }

        public ICommand ToggleRowGroupVisibilityCommand
        {
            get { return _toggleGroupVisibilityCommand; }
        }

        /// <summary>
        /// Example: with rows [G1, C1, C2, G2, C3], toggling G1 flips C1 and C2, stops at G2, then
        /// flips G1.IsCollapsed. Each row's flag is inverted on its own, so a row that was already
        /// hidden becomes visible.
        /// </summary>
        private void ToggleRowGroupVisibility(CategoryGroupViewModel groupViewModel)
        {
            int index = _categoryViewModels.IndexOf(groupViewModel) + 1;

            while (index < _categoryViewModels.Count)
            {
                IConfigurationItemViewModel viewModel = _categoryViewModels[index++];
                if (viewModel is CategoryGroupViewModel) break;

                viewModel.IsVisible = !viewModel.IsVisible;
            }

            groupViewModel.IsCollapsed = !groupViewModel.IsCollapsed;
        }

        private bool CanToggleRowGroupVisibility(CategoryGroupViewModel groupViewModel)
        {
            return true;
        }

        /// <summary>
        /// The unique area is stored before delegating, so the overload below adds only that area.
        /// </summary>
        public void SetData(IControlUnitConfiguration dataModel, IAreaConfiguration areaModel)
        {
            _uniqueAreaModel = areaModel;
            SetData(dataModel);
        }

        public override void SetData(IControlUnitConfiguration dataModel)
        {
            IControlUnitConfiguration oldData = Data;
            // Detaches the old model so it stops calling back into this view model.
            if (oldData != null && _listenAreaVisibility)
            {
                oldData.UpdateDelegate = null;
            }

            if (_listenAreaVisibility)
            {
                dataModel.UpdateDelegate = OnAreaVisibilityChanged;
            }

            // Hidden view models are discarded rather than matched; if their areas are still in
            // the model, the add loop below re-creates them, and they go back to the hidden list
            // if still invisible.
            _hiddenAreaViewModels.ForEach(a => a.Dispose());
            _hiddenAreaViewModels.Clear();

            // Iterates a copy because RemoveSpecifiedArea changes the collection. Matching is
            // positional against the live list: with view models [A, B] and new areas [B], A
            // (index 0) meets B and is removed, then B shifts to index 0, matches, and is kept
            // with the new data.
            foreach (AreaViewModel area in _areaViewModels.ToArray())
            {
                int index = _areaViewModels.IndexOf(area);

                if (index >= dataModel.Areas.Count())
                {
                    RemoveSpecifiedArea(area);
                }
                else
                {
                    IAreaConfiguration other = dataModel.Areas.ElementAt(index);
                    if (other.Name == area.Data.Name)
                    {
                        area.SetData(other);
                        // The child view model is refreshed the same way, against the matched
                        // area.
                        if (area.ConfigurationViewModel != null)
                            area.ConfigurationViewModel.SetData(dataModel, other);
                    }
                    else
                    {
                        RemoveSpecifiedArea(area);
                    }
                }
            }


            // Data refers to the new model before new areas are added, so nested view models
            // created below receive it.
            if (DataModel != null)
                DataModel.Data = dataModel;

            // Adds areas not already shown (compared by reference) whose name appears as the Area
            // of an allowed association.
            foreach (IAreaConfiguration area in dataModel.Areas.Where(item => _areaViewModels.All(viewModel => viewModel.Data != item)).Where(area => _allowedAssociations.Any(association => association.Area == area.Name)))
            {
                if (_uniqueAreaModel == null || area == _uniqueAreaModel)
                    AddAreaViewModel(area);
            }

            // The base call runs last, so its update also covers the areas added above.
            base.SetData(dataModel);
        }

        /// <summary>
        /// Does nothing when there is no group row; if the first group is not collapsed, it is
        /// toggled, which flips its rows and marks it collapsed.
        /// </summary>
        public void OpenFirstCategoryGroup()
        {
            IEnumerable<CategoryGroupViewModel> groupViewModels = _categoryViewModels.OfType<CategoryGroupViewModel>();

            if (groupViewModels.Count() == 0) return;
            CategoryGroupViewModel first = groupViewModels.First();
            if (!first.IsCollapsed)
            {
                ToggleRowGroupVisibility(first);
            }
        }

        /// <summary>
        /// Creates a distributed area view model when the model is a distributed area, otherwise a
        /// plain one. The view model is added to the displayed collection before its fields are
        /// added.
        /// </summary>
        public AreaViewModel AddAreaViewModel(IAreaConfiguration area, IEnumerable<IFieldAssociation> currentAssociations = null)
        {
            AreaViewModel areaViewModel;

            if (area is IDistributedAreaConfiguration)
            {
                areaViewModel = new DistributedAreaViewModel((IDistributedAreaConfiguration)area);
            }
            else
            {
                areaViewModel = new AreaViewModel(area);
            }

            if (_nestedAssociations != null)
                areaViewModel.ConfigurationViewModel = new ConfigurationViewModel(Data,
                    _nestedAssociations.Where(item => item.Area == area.Name), false, null, area);

            _areaViewModels.Add(areaViewModel);

            // True when the allowed associations span more than one CategoryGroup.
            bool hasMultipleGroups = _allowedAssociations.Select(association => association.CategoryGroup).Distinct().Count() > 1;

            IEnumerable<IFieldAssociation> sourceAssociations = currentAssociations ?? _allowedAssociations;

            IEnumerable<IFieldAssociation> associations = sourceAssociations.Where(a => _allowedAssociations.Contains(a) && a.Area == area.Name);

            // A passed-in currentAssociations sequence is iterated as given; the area and
            // allowed-set filter in associations applies only when none is passed.
            foreach (IFieldAssociation association in currentAssociations ?? associations)
            {
                AddFieldViewModel(association, hasMultipleGroups);
            }

            // An invisible area still gets its field view models but is moved to the hidden list.
            if (!area.IsVisible)
            {
                _areaViewModels.Remove(areaViewModel);
                _hiddenAreaViewModels.Add(areaViewModel);
            }

            return areaViewModel;
        }

        /// <summary>
        /// Called by the model through its UpdateDelegate. Nothing happens when the area is not
        /// found in the list it would leave; SingleOrDefault throws if the area appears there more
        /// than once.
        /// </summary>
        private void OnAreaVisibilityChanged(IAreaConfiguration area)
        {
            if (!area.IsVisible)
            {
                AreaViewModel viewModel = _areaViewModels.SingleOrDefault(item => item.Data == area);
                if (viewModel == null) return;

                _areaViewModels.Remove(viewModel);
                _hiddenAreaViewModels.Add(viewModel);
            }
            else
            {
                AreaViewModel viewModel = _hiddenAreaViewModels.SingleOrDefault(item => item.Data == area);
                if (viewModel == null) return;

                _hiddenAreaViewModels.Remove(viewModel);
                _areaViewModels.Add(viewModel);
            }
        }

        /// <summary>
        /// Only the first category row with that name is disabled; an unknown name has no effect.
        /// </summary>
        public void DisableCategoryViewModel(string categoryName)
        {
            CategoryViewModel categoryRowViewModel =
                _categoryViewModels.OfType<CategoryViewModel>().FirstOrDefault(item => item.Name == categoryName);

            if (categoryRowViewModel == null) return;

            categoryRowViewModel.IsEnabled = false;
        }

        /// <summary>
        /// For each category in the dictionary, field view models are added again with the allowed
        /// products for that category. Allowed categories missing from the dictionary have their
        /// rows disabled; a category shared by several associations is disabled once per
        /// association, which repeats harmlessly. All rows are refreshed at the end.
        /// </summary>
        public void ApplyGridProfile(Dictionary<string, IEnumerable<MELSALIO.Common.Interface.Product.IProduct>> filteredProducts)
        {
            _currentAllowedProducts = filteredProducts;

            foreach (KeyValuePair<string, IEnumerable<MELSALIO.Common.Interface.Product.IProduct>> pair in filteredProducts)
            {
                IEnumerable<IFieldAssociation> associations =
                    _allowedAssociations.Where(item => item.Category == pair.Key);

                foreach (IFieldAssociation association in associations)
                {
                    AddFieldViewModel(association, true, pair.Value);
                }
            }

            foreach (IFieldAssociation association in _allowedAssociations.Where(a => !filteredProducts.ContainsKey(a.Category)))
            {
                DisableCategoryViewModel(association.Category);
            }

            Update();
        }

        public override void Update()
        {
            UpdateItemViewModels();
        }

        /// <summary>
        /// Area rows are refreshed before category rows.
        /// </summary>
        public void UpdateItemViewModels()
        {
            foreach (AreaViewModel vm in _areaViewModels)
            {
                vm.Update();
            }

            foreach (IConfigurationItemViewModel vm in _categoryViewModels)
            {
                vm.Update();
            }
        }

        /// <summary>
        /// Throws if Data is null.
        /// </summary>
        public IMXXModule GetSelectedCPU()
        {
            return Data.CPU;
        }

        /// <summary>
        /// Base disposal runs first, then the model's delegate is cleared if this instance was
        /// listening.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            if (Data != null && _listenAreaVisibility)
                Data.UpdateDelegate = null;
        }

        /// <summary>
        /// A category is visible if any visible area has a visible content row whose category name
        /// matches.
        /// </summary>
        private bool IsCategoryVisible(CategoryViewModel categoryViewModel)
        {
            return _areaViewModels.ToList().Any(a => a.Data.IsVisible &&
                                                     a.CategoryContentViewModels.ToList()
                                                         .Any(c => c.Data.Name == categoryViewModel.Name && c.IsVisible));
        }

        /// <summary>
        /// A group is visible if any row between it and the next group row is visible. Rows that
        /// are not group rows are cast to CategoryViewModel, so any other type throws. A group not
        /// in the list gives IndexOf -1, so the scan starts at row 0.
        /// </summary>
        private bool IsGroupVisible(CategoryGroupViewModel groupViewModel)
        {
            int index = _categoryViewModels.IndexOf(groupViewModel);
            index++;
            for (; index < _categoryViewModels.Count; index++)
            {
                IConfigurationItemViewModel viewModel = _categoryViewModels[index];
                if (viewModel is CategoryGroupViewModel) break;
                if (((CategoryViewModel)viewModel).IsVisible) return true;
            }

            return false;
        }
    }
}
