/*
 * Keeps a UI-bound collection of category view models built from an IUserFilter and lets criteria
 * be added or removed by category name. Changes to the collection in SetModel, AddCriteria,
 * RemoveCriteria and OnRemoveCategory run on the WPF dispatcher thread through Invoke. The
 * delegates given to the constructor are handed to every category view model. A category's removal
 * comes back through an internal delegate, which reports either a deleted category or, once none
 * remain, a deleted filter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;
using MELSALIO.Common.Utilities;
using System.Windows;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel {
  public class CategoryListViewModel : ViewModelBase {
    /// <summary>
    /// Starts as an empty UserFilter, so GetModel returns a filter before SetModel is called;
    /// SetModel with null replaces it with null.
    /// </summary>
    private IUserFilter _model = new UserFilter();
    private bool _openFirstCategoryByDefault;
    private ObservableCollection<CategoryViewModel> _categoryViewModels = new ObservableCollection<CategoryViewModel>();
    private CriteriaViewModelChangeDelegate _criteriaChangedDelegate;
    private CriteriaViewModelChangeDelegate _deleteCriteriaDelegate;
    private CategoryViewModelChangeDelegate _internalDeleteCategoryDelegate;
    private CategoryViewModelChangeDelegate _categoryDeletedDelegate;
    /// <summary>
    /// Called with this list when its last category is removed or all filters are deleted.
    /// </summary>
    private CategoryListViewModelChangeDelegate _deleteFilterDelegate;

    private CommandHelper<Object> _deleteFilterCommand;

    #region Constructors
    public CategoryListViewModel(CriteriaViewModelChangeDelegate criteriaChangedDelegate, CriteriaViewModelChangeDelegate deleteCriteriaDelegate, CategoryListViewModelChangeDelegate deleteFilterDelegate ,CategoryViewModelChangeDelegate categoryDeletedDelegate, bool openFirstCategoryByDefault = false) {
      _openFirstCategoryByDefault = openFirstCategoryByDefault;
      _criteriaChangedDelegate = criteriaChangedDelegate;
      _deleteCriteriaDelegate = deleteCriteriaDelegate;
      _deleteFilterDelegate = deleteFilterDelegate;
      _categoryDeletedDelegate = categoryDeletedDelegate;

      _internalDeleteCategoryDelegate = OnRemoveCategory;
      _deleteFilterCommand = new CommandHelper<Object>(DeleteAllFilters);
    }
    #endregion

    /// <summary>
    /// Invoke runs the removal synchronously, so the emptiness check below sees it. With one
    /// category left, removing it calls _deleteFilterDelegate and skips _categoryDeletedDelegate;
    /// with two left, only _categoryDeletedDelegate runs.
    /// </summary>
    private void OnRemoveCategory(CategoryViewModel viewModel) {
      Application.Current.Dispatcher.Invoke(() => {
        _categoryViewModels.Remove(viewModel);
      });
      if(!_categoryViewModels.Any() && null != _deleteFilterDelegate) {
        _deleteFilterDelegate(this);
      } else if(null != _categoryDeletedDelegate) {
        _categoryDeletedDelegate(viewModel);
      }
    }


    #region Properties

    public ObservableCollection<CategoryViewModel> CategoryList { get { return _categoryViewModels; } }

    #endregion

    #region Commands Implementation

    public CommandHelper<Object> DeleteAllFiltersCommand {
      get { return _deleteFilterCommand; }
    }

    #endregion

    #region Commands
    /// <summary>
    /// Clears every category and reports the filter deleted; the per-category callback is not
    /// called.
    /// </summary>
    public void DeleteAllFilters(Object param) {
      _categoryViewModels.Clear();
      if(null != _deleteFilterDelegate) {
        _deleteFilterDelegate(this);
      }
    }
    #endregion

    /// <summary>
    /// Rebuilds all category view models from the model and keeps each category's open state by
    /// name. With SelectedByDefault, every criterion is marked selected and updated.
    /// </summary>
    public void SetModel(IUserFilter model, bool SelectedByDefault = false) {
      _model = model;
      Application.Current.Dispatcher.Invoke(() => {
        var oldCategories = _categoryViewModels.ToList();
        _categoryViewModels.Clear();
        if(null == _model) {
          return;
        }
        foreach(var item in _model.Categories) {
          // Old categories are matched with SingleOrDefault, so two old ones with the same name
          // make it throw.
          var oldViewModel = oldCategories.SingleOrDefault(viewModel => viewModel.Name == item.Name);
          var newVM = new CategoryViewModel(item, _criteriaChangedDelegate, _deleteCriteriaDelegate, _internalDeleteCategoryDelegate);
          _categoryViewModels.Add(newVM);
          if(null != oldViewModel) {
            newVM.IsOpen=oldViewModel.IsOpen;
          }

          if(SelectedByDefault) {
            foreach(CriteriaViewModel criteriaViewModel in newVM.CriteriaList) {
              criteriaViewModel.Data.IsSelected = true;
              criteriaViewModel.Update();
            }
          }
        }
        // Runs after the old open states are restored, so the first category is opened even if it
        // was closed before.
        if(_openFirstCategoryByDefault && _categoryViewModels.Any()) {
          _categoryViewModels.First().IsOpen = true;
        }
      });
    }
    public IUserFilter GetModel() {
      return _model;
    }
    /// <summary>
    /// Looks up the category view model by name, or creates one from a new CriteriaCategory holding
    /// only the name and display name, then adds the criterion to it.
    /// </summary>
    public void AddCriteria(ICriteriaCategory category, ICriteria criteria) {
      Application.Current.Dispatcher.Invoke(delegate {
        var categoryVm = _categoryViewModels.SingleOrDefault(viewModel => viewModel.Name == category.Name);
        if(null == categoryVm) {
          categoryVm = new CategoryViewModel(new CriteriaCategory { Name = category.Name, DisplayName = category.DisplayName }, _criteriaChangedDelegate, _deleteCriteriaDelegate, _internalDeleteCategoryDelegate);
          _categoryViewModels.Add(categoryVm);
        }
        categoryVm.AddCriteria(criteria, category.Name);
        OnPropertyChanged("CategoryList");
      });
    }
    /// <summary>
    /// Does nothing when no category with that name is shown.
    /// </summary>
    public void RemoveCriteria(ICriteriaCategory categoryModel, ICriteria criteria) {
      Application.Current.Dispatcher.Invoke(delegate {
        var categoryVm = _categoryViewModels.SingleOrDefault(viewModel => viewModel.Name == categoryModel.Name);
        if(null == categoryVm) return;
        categoryVm.RemoveCriteria(criteria);
        OnPropertyChanged("CategoryList");
      });
    }
  }
}
