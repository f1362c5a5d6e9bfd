/*
 * Presents one criteria category as a list of CriteriaViewModel children built from the category
 * model, and passes their events to the owner through delegates given to the constructor. Children
 * get the owner's change delegate directly, but their delete requests go through OnDeleteCriteria.
 * That method removes the child, asks for the whole category to be deleted once no child remains,
 * and then forwards the deletion. Update rebuilds the child list from Data.Criterias on the UI
 * thread, while AddCriteria and RemoveCriteria edit the same list one criterion at a time,
 * matching children by criterion Value.
 */
#region << Using >>

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Product;

#endregion << Using >>

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// View model for a category of search criteria
    /// </summary>
    public class CategoryViewModel : ViewModelBase<ICriteriaCategory>
    {
        #region << Private attribute >>
        private Boolean _isOpen;
        /// <summary>
        /// Handed to every child unchanged, so selection changes reach the owner without passing
        /// through this class.
        /// </summary>
        private CriteriaViewModelChangeDelegate _criteriaChangedDelegate;
        private CriteriaViewModelChangeDelegate _deleteCriteriaDelegate;
        /// <summary>
        /// Wraps OnDeleteCriteria and is given to children instead of _deleteCriteriaDelegate, so
        /// the category drops the child and checks whether it is empty before the owner hears of
        /// it.
        /// </summary>
        private CriteriaViewModelChangeDelegate _internalDeleteCriteriaDelegate;
        private CategoryViewModelChangeDelegate _deleteCategoryDelegate;
        /// <summary>
        /// Initialised at declaration, so the list already exists when the constructor's Update
        /// call reads CriteriaList.
        /// </summary>
        private ObservableCollection<CriteriaViewModel> _criteriaViewModels = new ObservableCollection<CriteriaViewModel>();

        private CommandHelper<Object> _deleteOneFilterCategoryCommand;
        #endregion << Private attribute >>

        #region << Internal Method >>
        #region << Constructor >>
        /// <summary>
        /// Initialisation
        /// </summary>
        public CategoryViewModel(ICriteriaCategory model,
                                 CriteriaViewModelChangeDelegate criteriaChangedDelegate,
                                 CriteriaViewModelChangeDelegate deleteCriteriaDelegate,
                                 CategoryViewModelChangeDelegate deleteCategoryDelegate)
            : base(model)

        {
            _criteriaChangedDelegate = criteriaChangedDelegate;
            _deleteCriteriaDelegate = deleteCriteriaDelegate;
            _deleteCategoryDelegate = deleteCategoryDelegate;
            // Must be created before the Update call below, because Update hands it to each new
            // child; if it were set later, the children would hold null and their delete commands
            // would do nothing.
            _internalDeleteCriteriaDelegate = new CriteriaViewModelChangeDelegate(OnDeleteCriteria);
            _deleteOneFilterCategoryCommand = new CommandHelper<Object>(DeleteOneFilterCategory);
            Update();
        }
        #endregion << Constructor >>

        #region << Update >>
        /// <summary>
        /// Data model has been updated
        /// </summary>
        public override void Update()
        {

            #region << DataUpdate >>
            // Invoke runs the rebuild synchronously on the dispatcher thread, so the bound
            // ObservableCollection is changed there whatever thread calls Update.
            Application.Current.Dispatcher.Invoke(() => {
                //Backup List
                ObservableCollection<CriteriaViewModel> backupList = this.CriteriaList.Copy();
                //Clear List
                this.CriteriaList.Clear();

                //for each new Criteria
                foreach (var item in this.Data.Criterias)
                {
                    var savedCriteria = backupList.SingleOrDefault(viewModel => viewModel.Data.Name == item.Name); //useless because no selection on list
                    // Every criterion gets a new view model tagged with this category's name; the
                    // earlier children are discarded, not reused.
                    this.CriteriaList.Add(new CriteriaViewModel(item,
                                                                this.Data.Name,
                                                                _criteriaChangedDelegate,
                                                                _internalDeleteCriteriaDelegate));

                }
            });
            #endregion << DataUpdate >>
        }
        #endregion << Update >>


        #region << Criteria Delegate >>
        private void OnDeleteCriteria(CriteriaViewModel viewModel)
        {
            // Remove returns false for a child that is not listed, but the emptiness check below
            // runs either way.
            _criteriaViewModels.Remove(viewModel);

            //The last one removes the whole category
            if (_criteriaViewModels.Any() == false && _deleteCategoryDelegate != null)
            {

                // Runs before the criterion delegate, so the owner learns of the category removal
                // first: deleting the last remaining child empties the list, fires this, then
                // fires the criterion delegate.
                _deleteCategoryDelegate(this);
            }

            if (_deleteCriteriaDelegate != null)
            {
                _deleteCriteriaDelegate(viewModel);

            }
        }
        #endregion << Criteria Delegate >>

        #region << Command Delegate >>
        /// <summary>
        /// Delete filter via command
        /// </summary>
        /// <param name="param"></param>
        public void DeleteOneFilterCategory(Object param)
        {
            // The command parameter is ignored; the children stay in place and only the owner is
            // told to drop this category.
            if (_deleteCategoryDelegate != null)
            {

                _deleteCategoryDelegate(this);
            }
        }
        #endregion << Command delegate >>

        #region << getter - setter >>
        /// <summary>
        /// is open or not by default
        /// </summary>
        public Boolean IsOpen
        {
            get { return _isOpen; }
            // Raises the notification on every set, even when the value is unchanged.
            set { _isOpen = value; OnPropertyChanged("IsOpen"); }
        }

        /// <summary>
        /// Name getter
        /// </summary>
        public String Name
        {
            get
            {
                return Data.Name;
            }
        }

        public String DisplayName
        {
            get
            {
                // Falls back to the category name when no display name is set, so a null or empty
                // DisplayName returns Name.
                if (String.IsNullOrEmpty(this.Data.DisplayName))
                {
                    return this.Data.Name;
                }

                else
                {
                    return this.Data.DisplayName;
                }

            }

        }

        /// <summary>
        /// Getter for criteria list
        /// </summary>
        public ObservableCollection<CriteriaViewModel> CriteriaList
        {
            get
            {
                return _criteriaViewModels;
            }
        }

        /// <summary>
        /// Getter for Command to suppress this category
        /// </summary>
        public CommandHelper<Object> DeleteOneFilterCategoryCommand
        {
            get
            {
                return _deleteOneFilterCategoryCommand;
            }


        }
        #endregion << getter - setter >>

        #region << Criteria Management >>

        /// <summary>
        /// Remove one criteria
        /// </summary>
        /// <param name="criteria"></param>
        public void RemoveCriteria(ICriteria criteria)
        {
            // Matches by criterion Value, not by reference; SingleOrDefault throws
            // InvalidOperationException if two children share that Value.
            CriteriaViewModel criteriaViewModelToDelete = _criteriaViewModels.SingleOrDefault(viewModel => viewModel.Data.Value == criteria.Value);

            if (criteriaViewModelToDelete != null)
            {
                // Reuses the child-delete path, so removing the last criterion also removes the
                // category and notifies the owner as if the user had deleted it.
                OnDeleteCriteria(criteriaViewModelToDelete);
            }
        }

        /// <summary>
        /// add one criteria
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="categoryName"></param>
        public void AddCriteria(ICriteria criteria, String categoryName)
        {
            CriteriaViewModel criteriaViewModelToAdd = _criteriaViewModels.SingleOrDefault(viewModel => viewModel.Data.Value == criteria.Value);
            // A criterion whose Value is already listed is ignored, and its IsSelected flag is
            // left as it was.
            if (criteriaViewModelToAdd != null)
            {
                return;
            }

            //default set
            criteria.IsSelected = true;
            // The caller supplies the category name rather than this.Data.Name, and the child
            // stores it as given.
            CriteriaViewModel toAdd = new CriteriaViewModel(criteria,
                                                            categoryName,
                                                            _criteriaChangedDelegate,
                                                            _internalDeleteCriteriaDelegate);

            _criteriaViewModels.Add(toAdd);
        }
        #endregion << Criteria Management >>
        #endregion << Internal Method >>
    }
}
