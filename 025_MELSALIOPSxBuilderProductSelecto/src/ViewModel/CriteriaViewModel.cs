/*
 * Wraps one criterion model for binding: IsSelected reads and writes the model's flag, IsVisible
 * is derived from it, and Name exposes the criterion's Value. Selection writes and delete commands
 * are reported through two delegates given at construction. In CategoryViewModel the delete
 * delegate is the category's internal handler, so a deletion passes through the parent category
 * before it reaches the owner.
 */
#region << Using >>

using System;
using System.Windows;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Product;

#endregion

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// View Model for Criteria
    /// </summary>
    public class CriteriaViewModel : ViewModelBase<ICriteria>
    {

        #region << Private Attribute >>
        private CriteriaViewModelChangeDelegate _deleteDelegate;
        private Boolean _raiseSelectectionChanged = true;
        private CriteriaViewModelChangeDelegate _criteriaChangedDelegate;
        /// <summary>
        /// Names the category this criterion was created under; it cannot change after
        /// construction, and owners use it to find the parent category when the selection changes.
        /// </summary>
        public readonly String CategoryName;
        private CommandHelper<Object> _deleteOneFilterCommand;
        #endregion << Private Attribute >>

        #region << Method >>
        #region << Constructor >>

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="categoryName"></param>
        /// <param name="criteriaChangedDelegate"></param>
        /// <param name="deleteDelegate"></param>

        public CriteriaViewModel(ICriteria criteria,
                                 String categoryName,
                                 CriteriaViewModelChangeDelegate criteriaChangedDelegate,
                                 CriteriaViewModelChangeDelegate deleteDelegate)
            : base(criteria)
        {

            this.CategoryName = categoryName;
            this._criteriaChangedDelegate = criteriaChangedDelegate;
            _deleteDelegate = deleteDelegate;
            _deleteOneFilterCommand = new CommandHelper<Object>(DeleteOneFilter);
        }

        #endregion << Constructor >>

        #region << Update >>
        /// <summary>
        /// Data model has been updated
        /// </summary>
        public override void Update()
        {
            // IsSelected is re-notified, along with IsVisible, which depends on it.
            OnPropertyChanged("IsSelected");
            OnPropertyChanged("IsVisible");

        }

        /// <summary>
        /// getter to get is visible
        /// </summary>

        public Visibility IsVisible
        {
            get
            {
                {
                    // Collapsed whenever the model's IsSelected is false, so a deselected
                    // criterion disappears from the view once Update re-notifies.
                    if (this.IsSelected == false)
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// is selected or not by default
        /// </summary>
        public Boolean IsSelected
        {
            get
            {
                return Data.IsSelected;
            }

            set
            {
                // The setter writes straight to the model and raises no PropertyChanged itself, so
                // IsVisible is refreshed only when Update runs.
                Data.IsSelected = value;

                if (_criteriaChangedDelegate != null)
                {
                    // Fires on every set, even when the value did not change, and after the model
                    // is written, so the handler reads the new value.
                    _criteriaChangedDelegate(this);
                }
                    
            }
        }

        /// <summary>
        /// Name getter
        /// </summary>
        public String Name
        {
            get
            {
                // Returns the criterion's Value, not a name field; AddCriteria and RemoveCriteria
                // in the category match children on this same Value.
                return Data.Value;
            }
        }

        /// <summary>
        /// getter to get display name
        /// </summary>

        public String DisplayName
        {
            get
            {
                return Data.DisplayName;
            }

        }

        /// <summary>
        /// Delete one filter CommandHandler
        /// </summary>
        public CommandHelper<Object> DeleteOneFilterCommand
        {
            get
            {
                return _deleteOneFilterCommand;
            }
        }
        
        #endregion << Update >>

        #region << command >>
        /// <summary>
        /// Delete one filter in summary control
        /// </summary>
        /// <param name="param"></param>
        public void DeleteOneFilter(Object param)
        {
            // The command parameter is ignored; the view model passes itself so the handler knows
            // which criterion to drop.
            if (_deleteDelegate != null)
            {
                _deleteDelegate(this);
            }

        }
        #endregion << command >>
        #endregion << Method >>
    }
}
