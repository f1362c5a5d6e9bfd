using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using MELSALIO.PSxBuilder.Interface.Helpers;
using MELSALIO.PSxBuilder.Resources;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.Utilities.Services
{
    /// <summary>
    /// Service configured to manage the navigation between the different user controls
    /// </summary>
    public class NavigationService
    {
        #region Constructor

        private NavigationService()
        {
            _ViewModelAssociatedByNavigationViewModelDico = new Dictionary<string, INavigationViewModel>();
            BuilderIsInitialized = false;
        }
        #endregion

        #region Instance
        private static NavigationService _Instance=null;
        public static NavigationService Instance
        {
            get
            {
                // Created on first access; the private constructor leaves this as the only way to
                // get an instance.
                if (_Instance == null)
                {
                    _Instance = new NavigationService();
                }
                return _Instance;
            }
            
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Specify a new view model to the navigation system
        /// </summary>
        /// <param name="viewModel">the view to specified</param>
        /// <param name="navigationViewModel">the associated navigation view model</param>
        public void AddViewModel(string viewModel, INavigationViewModel navigationViewModel)
        {
            // The indexer replaces any handler already registered under this name instead of
            // throwing.
            _ViewModelAssociatedByNavigationViewModelDico[viewModel] = navigationViewModel;
        }

        /// <summary>
        /// Request a view model
        /// </summary>
        /// <param name="viewModel">the view model requested</param>
        /// <returns>true id the view model is specified, false otherwise</returns>
        public bool RequestNavigation(string viewModel)
        {
            // An unregistered name returns false; a null name throws from the dictionary.
            if (_ViewModelAssociatedByNavigationViewModelDico.ContainsKey(viewModel))
            {
                // The handler gets the requested name, so one handler can serve several screens.
                _ViewModelAssociatedByNavigationViewModelDico[viewModel].Navigate(viewModel);
                return true;
            }
            return false;
        }

         /// <summary>
        /// Method used by view model to subscribe to the navigation request event
        /// </summary>
        /// <param name="sender">the object sending the request event</param>
        /// <param name="argument">the request event arguments</param>
        public void OnNavigationRequested(object sender, NavigationRequestedEventArgs argument)
        {
            // The result is dropped, so a request for an unregistered screen is ignored.
            RequestNavigation(argument.TargetViewModelName);
        }

        #endregion

        #region Properties

        private Dictionary<String, INavigationViewModel> _ViewModelAssociatedByNavigationViewModelDico;
        /// <summary>
        /// Fetch the the map of all the view model associated with it's inheriting navigation view model
        /// </summary>
        public Dictionary<String, INavigationViewModel> ViewModelAssociatedByNavigationViewModelDico
        {
            get { return _ViewModelAssociatedByNavigationViewModelDico; }
        }
        /// <summary>
        /// Property checking if the builder is initialized 
        /// </summary>
        public bool BuilderIsInitialized { get; set; }

        private IDialogViewModel _navigationPopupVM;
        private IDialogManager _dialogManager;
        private bool _navigationPopupIsVisible;

        #endregion

        #region Methods

        /// <summary>
        /// Method to call to register the navigation popup view model
        /// </summary>
        /// <param name="vm">the navigation popup view model</param>
        public void RegisterNavigationPopupViewModel(IDialogViewModel vm)
        {
            _navigationPopupVM = vm;
        }

        /// <summary>
        /// Method to register the dialogManager managing the popup window
        /// </summary>
        /// <param name="dialogManager">the dialog manager</param>
        public void RegisterNavigationPopupDialogManager(IDialogManager dialogManager)
        {
            _dialogManager = dialogManager;
        }

        /// <summary>
        /// Property checking if the navigation is busy (at fetch time)
        /// </summary>
        public bool IsBusy
        {
            get { return _navigationPopupIsVisible; }
        }

        /// <summary>
        /// Method handler to show and hide the navigation 
        /// </summary>
        public event EventHandler NavigationPopupEvent;

        /// <summary>
        /// Method used to show the navigation popup
        /// </summary>
        /// <returns>true if navigation popup should be drawn, false otherwise</returns>
        public bool ShowNavigationPopup()
        {
            // Shows only once the builder is initialised and both popup parts are registered; a
            // second call while visible returns false, so listeners get one event per change.
            if (BuilderIsInitialized && _dialogManager != null && _navigationPopupVM != null && !_navigationPopupIsVisible)
            {
                // The flag is set before the event is raised so handlers see IsBusy as true.
                _navigationPopupIsVisible = true;
                WaitingCursor();
                // Show and hide raise the same event with null args; listeners read IsBusy to tell
                // them apart.
                if (NavigationPopupEvent != null)
                    NavigationPopupEvent(this, null);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Method used to hide the navigation popup
        /// </summary>
        /// <returns>true if navigation popup should be removed, false otherwise</returns>
        public bool HideNavigationPopup()
        {
            if (BuilderIsInitialized && _dialogManager != null && _navigationPopupVM != null && _navigationPopupIsVisible)
            {
                // Cleared before the event so handlers see IsBusy as false.
                _navigationPopupIsVisible = false;
                RestoreCursor();
                if (NavigationPopupEvent != null)
                    NavigationPopupEvent(this, null);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Method changing the cursor to waiting one
        /// </summary>
        public void WaitingCursor()
        {
            // Invoke runs synchronously on the UI thread, because Mouse.OverrideCursor must be set
            // there; this lets callers on background threads use it too.
            Application.Current.Dispatcher.Invoke(delegate
            {
                // Skipped when the wait cursor is already set, so MemCursor keeps the earlier
                // cursor instead of Wait, which would leave the wait cursor in place after a
                // restore.
                if (Mouse.OverrideCursor != Cursors.Wait)
                {
                    MemCursor = Mouse.OverrideCursor;
                    Mouse.OverrideCursor = Cursors.Wait;
                }
            });
            
        }

        /// <summary>
        /// Method removing the waiting cursor from view
        /// </summary>
        public void RestoreCursor()
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                // Puts back the cursor saved before the wait cursor; if that was null the override
                // is cleared and normal cursors return.
                if (Mouse.OverrideCursor != MemCursor)
                    Mouse.OverrideCursor = MemCursor;
            });
        }

        #endregion

        private static Cursor MemCursor;
    }
}
