using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Helpers;
using MELSALIO.PSxBuilder.Utilities.Services;
using ALVATRO.ToolPattern.WorkItems;


namespace MELSALIO.PSxBuilder.Utilities
{
    public class NavigationViewModel<ModelType> : DefaultViewModel<ModelType>, INavigationViewModel, IExtensionAware<IRegionsExtension>
        where ModelType : ModelView
    {
        private ExtensibilityScreenController _multipleScreenController;
        private Dictionary<ViewModel, bool> _ViewModelSelectedDictionary;
        private WorkItem _workItem;
        /// <summary>
        ///  Controller is protected ( or DataContext become null)
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="modelView"></param>
        /// <param name="workItem"> This NavigationViewModel must be local workItem</param>
        public NavigationViewModel(SingleScreenController controller, ModelType modelView, WorkItem workItem)
            : base(controller, modelView)
        {
            _workItem = workItem;
            _ViewModelSelectedDictionary = new Dictionary<ViewModel, bool>();
            // The handler is attached to a singleton event and never detached here, so the service
            // keeps this instance reachable.
            NavigationService.Instance.NavigationPopupEvent += NavigationPopupEventHandler;

            // Attaches the regions extension (IExtensionAware<IRegionsExtension>): the tool's view gets its own region
            // manager, whose region shows the screens of the screen controller.
            Initialize();
        }

        // ICommands are part of Solid Mvvm pattern
        /// <summary>
        /// Command to trigger the Navigation
        /// </summary>
        public ICommand NavigateCommand
        {
            get
            {
                // A new command object is built on every read; CanNavigate always allows
                // navigation unless overridden.
                return new GenericRelayCommand<string>(Navigate, CanNavigate);

            }
        }

        /// <summary>
        /// Binded to update buttons
        /// </summary>
        public Dictionary<ViewModel, bool> ViewModelSelectedDictionary
        {
            get
            {
                // Reading this property mutates state: it adds and removes entries and may reset
                // the controller's current screen.
                UpdateDictionary();
                return _ViewModelSelectedDictionary;

            }
        }

        public bool IsBusy
        {
            get { return NavigationService.Instance.IsBusy; }
        }

        private void NavigationPopupEventHandler(object sender, EventArgs e)
        {
            // Lets bindings on IsBusy refresh whenever the navigation service raises its popup
            // event.
            OnPropertyChanged("IsBusy");
        }


        /// <summary>
        /// Define the logic to activate or not navigation
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public virtual bool CanNavigate(string viewModel)
        {
            return true;
        }

        /// <summary>
        /// Define the navigation logic
        /// </summary>
        /// <param name="viewModelAsString"> ViewModel where the application will navigate to (Name)</param>
        public virtual void Navigate(string viewModelAsString)
        {
            // UpdateDictionary returns false only when no ExtensibilityScreenController can be
            // found in the work item, so navigation is a no-op until that service is registered.
            if (UpdateDictionary()==false) //Update ScreenList, if ScreenList empty or null, return or new element          
                return;

            // Null when no screen's type name matches exactly; the comparison uses GetType().Name,
            // so "LogViewModel" matches regardless of namespace, and the first match wins if two
            // types share a name.
            ViewModel currentViewModel = RetrieveViewModel(viewModelAsString); // Retrieve viewmodel

           
                    // Assigning null is allowed here; the flags loop below then marks every entry
                    // false because no key equals null.
                    _multipleScreenController.CurrentScreen = currentViewModel; // Change Current Screen (which implement INotifyPropertyChanged)
             // Redundant test, if CurrentScreen doesn't change (ex : RegionName incorrect), IsCurrentView will not change
             if (_multipleScreenController.CurrentScreen == currentViewModel)
             {
                 // Keys are copied first because assigning through the indexer while enumerating
                 // Keys would invalidate the enumerator.
                 List<ViewModel> viewModelList = _ViewModelSelectedDictionary.Keys.ToList();

            // Change IsCurrentView
                 foreach (var viewModel in viewModelList)
                 {
                     if (viewModel != currentViewModel)
                     {
                         _ViewModelSelectedDictionary[viewModel] = false;
                     }
                     else
                     {
                         _ViewModelSelectedDictionary[viewModel] = true;
                     }
                 }
             }
                             // Raised even when the switch did not happen, so bound buttons always
                             // re-read the getter, which resyncs with ScreenList.
                             OnPropertyChanged("ViewModelSelectedDictionary"); // Rebind with value see UpdateDictionary, ViewModels and Navigate methods    
         }

        /// <summary>
        /// Get a viewmodel ex : LogViewModel from a string LogViewModel
        /// </summary>
        /// <param name="viewModelAsString"></param>
        /// <returns></returns>
        public ViewModel RetrieveViewModel(string viewModelAsString)
        {
            // Retrive ViewModel from ViewModelSelectedDictionary(Bool)
            try
            {
                // First throws on no match; the catch turns that into null, so callers must handle
                // a null view model.
                return _ViewModelSelectedDictionary.First(element => element.Key.GetType().Name == viewModelAsString).Key; 
            }
            catch
            {
                return null;
            }

        }


        /// <summary>
        /// Update ViewModelSelectedDictionary Dictionary
        /// Reason : ViewModels may be dynamics, we have to update the navigation dictionary when it's a new viewmodel
        /// </summary>
        private bool UpdateDictionary()
        {   if (_multipleScreenController == null)
            _multipleScreenController = _workItem.GetService<ExtensibilityScreenController>(); 
                 
            if (_multipleScreenController == null)
                return false;

           
            // An empty or null ScreenList still counts as success, and stale entries are left in
            // the dictionary in that case.
            if (_multipleScreenController.ScreenList == null || _multipleScreenController.ScreenList.Count() == 0) // Verify if the dictionary is empty
            {
                return true;
            }
            //If there is a viewmodel which doesn't exist in the dictionnary
            foreach (var viewModel in _multipleScreenController.ScreenList)
            {
                // New screens start unselected; an entry that already exists keeps its flag.
                if (!_ViewModelSelectedDictionary.ContainsKey(viewModel))
                    _ViewModelSelectedDictionary[viewModel] = false;
            }

            //If there is a viewmodel in the dictionnary which doesn't exist anymore
            foreach(var pair in _ViewModelSelectedDictionary.ToList())
            {
                if(!_multipleScreenController.ScreenList.Any(screen => screen == pair.Key))
                {
                    // Clears the controller's current screen before dropping it, so it never
                    // points at a screen no longer listed.
                    if (_multipleScreenController.CurrentScreen == pair.Key)
                        _multipleScreenController.CurrentScreen = null;

                    _ViewModelSelectedDictionary.Remove(pair.Key);
                }
            }
            

            return true;


        }
        
    }
}
