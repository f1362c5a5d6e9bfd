#region << Using >>

using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;

#endregion

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// A viewmodel for our product data
    /// </summary>
    public class ProductViewModel<T> : ViewModelBase, ITabViewModel where T : IDynamicPropertyList
    {
        #region << Private Attribute >>
        private readonly GetSelectedItemPackageDelegate _getSelectedItemPackageDelegate;
        private readonly ProductSelectionChangedDelegate _productSelectionChangedDelegate;

        private bool _isSelected;
        private bool _isSummaryBeingModified;
        /// <summary>
        /// Rebuilt from the summary on each LoadProduct without an explicit filter.
        /// </summary>
        private IUserFilter _currentFilter = new UserFilter();
        #endregion << Private Attribute >>

        #region << Public Attribute >>
        /// <summary>
        /// ViewModel for product data
        /// </summary>
        public ItemListViewModel<T> ProductListViewModel { get; set; }

        /// <summary>
        /// ViewModel for the available search options
        /// </summary>
        public CategoryListViewModel CriteriaSelectionViewModel { get; set; }

        /// <summary>
        /// ViewModel for the chosen search options
        /// </summary>
        public CategoryListViewModel SummaryViewModel { get; set; }

        /// <summary>
        /// Gets or sets whether this tab is currently selected/active
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// Get name of the tab
        /// </summary>
        public virtual String TabName { get; set; }
        #endregion << Public Attribute >>
        #region << Method >>
        #region << Constructor >>

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="productSelectionChangedDelegate"></param>
        /// <param name="getSelectedItemPackageDelegate"></param>
        public ProductViewModel(ProductSelectionChangedDelegate productSelectionChangedDelegate, GetSelectedItemPackageDelegate getSelectedItemPackageDelegate)
        {

            _getSelectedItemPackageDelegate = getSelectedItemPackageDelegate;
            _productSelectionChangedDelegate = productSelectionChangedDelegate;
            //Our summary viewmodel
            SummaryViewModel = new CategoryListViewModel(null, OnCriteriaRemoved, OnDeleteFilter, OnCategoryRemoved, false);

            //Our selection viewmodel
            CriteriaSelectionViewModel = new CategoryListViewModel(OnCriteriaSelectionChanged, null, null, null, true);

            //Our product list viewmodel
            ProductListViewModel = new ItemListViewModel<T>();

            // Picking a product reports it and then reloads the list.
            ProductListViewModel.SelectionHasChanged += OnSelectionChanged;
        }

        #endregion << Constructor >>

        #region << Update product >>

        /// <summary>
        /// Rebuild the current filter
        /// </summary>
        public void RebuildFilter()
        {
            // The summary categories are the source of the filter. Each call replaces the previous
            // filter.
            this._currentFilter = new UserFilter();
            CriteriaCategory category = null;

            //For all category
            foreach (var viewModelCategory in SummaryViewModel.CategoryList)
            {
                category = new CriteriaCategory();
                //with accurate name
                category.Name = viewModelCategory.Name;

                //Add criteria
                foreach (var viewModelCriteria in viewModelCategory.CriteriaList)
                {
                    category.AddCriteria(viewModelCriteria.Data);
                }

                _currentFilter.AddCategory(category);
            }
        }

        /// <summary>
        /// Current Filter getter
        /// </summary>
        public IUserFilter CurrentFilter
        {
            get { return _currentFilter; }
        }

        /// <summary>
        /// load the generic data and update displayed value
        /// </summary>
        public void LoadProduct(IUserFilter filter = null)
        {
            //Rebuild filter
            if (filter == null)
            {
                // Without a filter, the summary is rebuilt first so the query matches what the
                // user sees.
                RebuildFilter();
                filter = _currentFilter;
            }

            //Get selected package
            IItemPackage itemPackage = _getSelectedItemPackageDelegate();

            //Get data from catalog
            var catalog = CatalogManager.Instance.GetCatalog(ProductSelectorManager.Instance.CurrentCatalogName) as GenericCatalog;

            // If the catalog is missing or not a GenericCatalog, neither the list nor the criteria
            // are updated.
            if (catalog != null)
            {
                // Changed the way we retrieve data from catalog.
                var result = catalog.FilterByCategoryList<T>(filter, ProductSelectorManager.Instance.Profile, itemPackage, TabName, true);

                // Dont send back the product if the filter fails
                List<T> list;
                // A failed filter shows an empty list; the criteria are still replaced from the
                // result.
                if (result.Result == false)
                {
                    list = new List<T>();
                }

                else if (result.ProductList != null && result.ProductList.Count() != 0)
                {
                    list = result.ProductList.Cast<T>().ToList();
                }

                else
                {
                    list = new List<T>();
                }

                //update model
                ProductListViewModel.SetModel(new ItemListModel<T>(list));

                // The available criteria are rebuilt from the filter the catalog returns.
                CriteriaSelectionViewModel.SetModel(result.Filter, false);
            }

        }
        #endregion << Update product >>

        #region << Selection has changed >>

        /// <summary>
        /// The selection change we send back the new data retrieved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="model"></param>
        protected virtual void OnSelectionChanged(object sender, Object model)
        {
            //Send the selected data
            if (_productSelectionChangedDelegate != null)
            {
                // The model is passed as null if it is not an IDynamicPropertyList. Every
                // selection then triggers a full reload.
                _productSelectionChangedDelegate(model as IDynamicPropertyList);
            }

            //Refresh the list
            LoadProduct(null);
        }


        /// <summary>
        /// One criteria has removed - refresh list
        /// </summary>
        /// <param name="viewModel"></param>
        protected virtual void OnCriteriaRemoved(CriteriaViewModel viewModel)
        {

            LoadProduct(null);
        }

        /// <summary>
        /// When a category has been remove we refresh list
        /// </summary>
        /// <param name="viewModel"></param>
        protected virtual void OnCategoryRemoved(CategoryViewModel viewModel)
        {

            LoadProduct(null);
        }

        /// <summary>
        /// delete filter via more button
        /// </summary>
        /// <param name="viewModel"></param>
        protected virtual void OnDeleteFilter(CategoryListViewModel viewModel)
        {
            // Only summary deletions reload the list.
            if (viewModel == SummaryViewModel)
            {
                LoadProduct(null);
            }
        }

        #endregion << Selection has changed >>

        #region << Criteria selection changed >>

        /// <summary>
        /// Criteria selected changed, should update summary
        /// </summary>
        /// <param name="viewModel"></param>
        protected virtual void OnCriteriaSelectionChanged(CriteriaViewModel viewModel)
        {
            // Null if no category has the criterion's CategoryName; SingleOrDefault throws on
            // duplicate names.
            ICriteriaCategory parentCategory = CriteriaSelectionViewModel.GetModel().Categories.SingleOrDefault(category => category.Name == viewModel.CategoryName);

            ToggleCriteria(parentCategory, viewModel.Data);


            LoadProduct(null);
        }

        /// <summary>
        /// Add or remove a criteria to the summary depending on whether it is chosen or not
        /// </summary>
        /// <param name="category"></param>
        /// <param name="criteria"></param>
        private void ToggleCriteria(ICriteriaCategory category, ICriteria criteria)
        {
            //IsSelected =true -> Criteria has been just Selected -> Add it to the summary list
            if (criteria.IsSelected == true)
            {
                // IsSelected decides the direction. The same criterion toggled twice ends up where
                // its last state puts it.
                SummaryViewModel.AddCriteria(category, criteria);
            }

            //IsSelected == false -> Criteria just lost focus -> remove it from the summary  list
            else
            {
                SummaryViewModel.RemoveCriteria(category, criteria);
            }

        }


        #endregion << Criteria selection changed >>

        #region << Summary >>
        /// <summary>
        /// Brings the categories into the summary
        /// </summary>
        public void UpdateSummary(IUserFilter filter = null)
        {
            // With no filter, the summary is rebuilt from the last filter built by RebuildFilter.
            if (filter == null)
            {
                filter = _currentFilter;
            }
            //For each category
            foreach (var category in filter.Categories)
            {
                //Add criteria to list
                foreach (var criteria in category.Criterias)
                {
                    // Criteria in the filter that are not selected are removed from the summary,
                    // not skipped.
                    ToggleCriteria(category, criteria);
                }
            }
        }
        #endregion<< Summary >>
        #endregion << Method >>
    }
}
