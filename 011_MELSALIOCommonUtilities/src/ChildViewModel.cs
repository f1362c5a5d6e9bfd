/*
 * Extends the model-holding view-model with a typed link to a parent view-model. AttachParent
 * stores the parent and then calls the OnParentAttached hook so subclasses can react to it. Parent
 * stays null until then.
 */
using MELSALIO.Common.Interface.Helper;
using System;
namespace MELSALIO.Common.Utilities
{
    public abstract class ChildViewModel<ModelType_, ParentViewModelType_> : GenericViewModel<ModelType_> where ModelType_ : class where ParentViewModelType_ : class
    {
        public void AttachParent(ParentViewModelType_ parentViewModel)
        {
            // A null parent throws InvalidOperationException, while a non-null parent replaces any
            // earlier one.
            if (parentViewModel == null)
            {
                throw new InvalidOperationException("A parent view-model has already been attached to this model-view.");
            }
            _parentViewModel = parentViewModel;
            OnParentAttached(_parentViewModel);
        }

        protected virtual void OnParentAttached(ParentViewModelType_ parentViewModel)
        {
        }

        public ParentViewModelType_ Parent
        {
            get
            {
                return _parentViewModel;
            }
        }

        #region Private Attributes
        private ParentViewModelType_ _parentViewModel = null;
        #endregion
    }
}
