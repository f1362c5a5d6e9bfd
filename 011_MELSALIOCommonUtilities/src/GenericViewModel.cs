/*
 * Base for view-models that wrap a model object. AttachModel stores the model and then calls
 * OnModelAttached, Update forwards to OnUpdate, and RequestNavigationToParentViewModel raises
 * NavigationRequested with a target name for any listener. Model stays null until AttachModel is
 * called, and subclasses add behavior by overriding the empty hooks.
 */
using System.Windows.Controls;
using MELSALIO.Common.Interface.Helper;
using System;

namespace MELSALIO.Common.Utilities
{
    public abstract class GenericViewModel<ModelType_> : ObservableObject, IGenericViewModel where ModelType_ : class
    {
        #region Properties (1)

        protected GenericViewModel() { }

        #region NavigationRequested

        public event EventHandler<NavigationRequestedEventArgs> NavigationRequested;

        #endregion // NavigationRequested event

        #region AttachModel function
        public void AttachModel(ModelType_ model)
        {
            _model = model;
            // The model is stored before the hook runs, so overrides can read it through Model as
            // well as from the argument.
            OnModelAttached(model);
        }

        protected virtual void OnModelAttached(ModelType_ model)
        {
        }

        protected virtual void OnUpdate()
        {
        }

        public void Update()
        {
            OnUpdate();
        }
        #endregion // AttachModel function

        public ModelType_ Model
        {
            get
            {
                return _model;
            }
        }

        #region Private Attributes
        private ModelType_ _model = null;
        #endregion


        #region RequestNavigationToParentViewModel function
        /// <summary>
        /// Raises the 'NavigationRequested' event.
        /// </summary>
        /// <param name="targetViewModelName">
        /// The name of the ViewModel to be displayed.
        /// </param>
        protected virtual void RequestNavigationToParentViewModel(string targetViewModelName)
        {
            // With no subscribers, the request is dropped without notice.
            if (NavigationRequested != null)
                NavigationRequested(this, new NavigationRequestedEventArgs(targetViewModelName));
        }

        // RequestNavigationToParentViewModel function
        #endregion
        // part of the IGenericViewModel interface
        public virtual string HeaderDisplayLabel
        {
            // Subclasses override this to give a real header; otherwise this placeholder is shown.
            get { return "<No Name>"; }
        }

        #endregion // Properties
    }
}
