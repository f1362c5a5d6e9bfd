/*
 * Keeps a region in step with the view models an extension point publishes, adding and removing
 * them as the extension point recomposes and tracking which one is shown. Start subscribes to
 * recomposition and then loads the values already present. Every change goes through RefreshViews
 * on the UI thread, which resolves the module and main presentation conductors on its first run.
 * Setting CurrentScreen activates that view model through the main conductor and collapses the one
 * shown before it. Dispose removes the tracked screens still present in the region and drops the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MELSALIO.Common.Interface.Helper;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;

using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.Shell;
using Prism.Regions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class ExtensibilityScreenController : ScreenController
    {

        /// <summary>
        /// Source of the view models; after Start, its Recomposed event drives RefreshViews.
        /// </summary>
        private readonly IExtensionPoint<ViewModel> viewModelExtensionPoint;
        /// <summary>
        /// Region used for every add, remove and activate call. The constructor does not set it, so
        /// assign it before Start, which is the first code to use it.
        /// </summary>
        private string _RegionName;
        private List<ViewModel> screens;

        private ViewModel _currentScreen;
        private IShell shell;
        private IPresentationConductor _mainPresentationConductor;
        private IPresentationConductor _modulePresentationConductor;
        /// <summary>
        /// Last screen shown by DisplayCurrentScreen, collapsed when a different screen is shown.
        /// </summary>
        private ViewModel _previousScreen;

        public ExtensibilityScreenController(WorkItem workItem, IExtensionPoint<ViewModel> extensionPoint) : base(workItem)
        {
            ALVATRO.ToolPattern.Requires.NotNull(workItem, "workItem");
            ALVATRO.ToolPattern.Requires.NotNull(extensionPoint, "extensionPoint");

            shell = workItem.GetInstance<IShell>();

            viewModelExtensionPoint = extensionPoint;

            screens = new List<ViewModel>();
        }

        /// <summary>
        /// Name of the Region containg the View
        /// </summary>
        public string RegionName
        {
            get
            {
                return _RegionName;
            }
            set
            {
                _RegionName = value;
            }
        }

        /// <summary>
        /// The View which currently has focus
        /// </summary>
        public ViewModel CurrentScreen
        {
            get
            {
                return _currentScreen;
            }
            set
            {
                // The field is assigned first because DisplayCurrentScreen reads it and returns
                // false without activating anything when it is null.
                _currentScreen = value;
                DisplayCurrentScreen(_currentScreen);
            }
        }

        /// <summary>
        /// The current list of ViewModel
        /// </summary>
        public IEnumerable<ViewModel> ScreenList
        {
            get
            {
                return screens;
            }
        }

        /// <summary>
        /// Subscribes before the initial load so recompositions that follow it are handled. The
        /// initial load passes null removals, which RefreshViews skips.
        /// </summary>
        protected override void Start()
        {
            viewModelExtensionPoint.Recomposed += OnViewRefresh;

            RefreshViews(viewModelExtensionPoint.Values, null);
        }

        void OnViewRefresh(object sender, RecomposeEventArgs<ViewModel> args)
        {
            RefreshViews(args.AddValues, args.RemoveValues);
        }


        private void RefreshViews(IEnumerable<ViewModel> addedViews, IEnumerable<ViewModel> removedViews)
        {
        
            // Invoke runs this same method synchronously on the UI thread with the same arguments,
            // so the region and the screens list are only changed there.
            if (!UIDispatcher.Current.CheckAccess())
            {
                UIDispatcher.Current.Invoke((Action<IEnumerable<ViewModel>, IEnumerable<ViewModel>>)((a, r) => RefreshViews(a, r)), addedViews, removedViews);
            }
            else
            {
            
                // The module conductor comes from this controller's work item and the main
                // conductor from the shell's work item; each is resolved once, on the first
                // refresh.
                if (_modulePresentationConductor == null)
                {
                    _modulePresentationConductor = WorkItem.GetInstance<IPresentationConductor>();
                }

                if (_mainPresentationConductor == null)
                {
                    IWorkItemController shellController = shell as IWorkItemController;
                    _modulePresentationConductor = WorkItem.GetInstance<IPresentationConductor>();
                    // Recovery Main IPresentationConductor
                    _mainPresentationConductor = shellController.WorkItem.GetInstance<IPresentationConductor>();
                }

                // Removals run before additions, so a view that is both removed and added in one
                // recomposition ends up present.
                if (removedViews != null)
                {
                    foreach (ViewModel removedView in removedViews)
                    {
                        RemoveViewModel(_RegionName, removedView);
                        screens.Remove(removedView);
                    }
                }
                // Only an empty list clears CurrentScreen. Removing the current view while other
                // views remain leaves CurrentScreen as it was.
                if (screens.Count == 0)
                {
                    CurrentScreen = null;
                }

                if (addedViews != null)
                {
                    foreach (ViewModel view in addedViews)
                    {
                        AddViewModel(_RegionName, view);
                        screens.Add(view);
                        // Example: with no current screen, adding A and then B makes A current,
                        // and B is only registered.
                        if (_currentScreen == null)
                        {
                            CurrentScreen = view;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the view to the module conductor when that conductor has the region, and otherwise
        /// to the main conductor. Failures are swallowed, and the caller records the view in
        /// screens either way.
        /// </summary>
        private void AddViewModel(string region, ViewModel viewModel)
        {
            try
            {
                IRegion moduleRegion = _modulePresentationConductor.FindRegion(region);

                if (moduleRegion != null)
                {
                    _modulePresentationConductor.AddViewModel(region, viewModel);
                }
                else
                {
                    _mainPresentationConductor.AddViewModel(region, viewModel);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tries the module conductor first and uses the main one only when that call throws. An
        /// exception from the main conductor propagates to RefreshViews.
        /// </summary>
        private void RemoveViewModel(string region, ViewModel viewModel)
        {       
            try
            {
                _modulePresentationConductor.RemoveViewModel(region, viewModel);
            }
            catch
            {
                _mainPresentationConductor.RemoveViewModel(region, viewModel);
            }
        }



        /// <summary>
        /// Returns false only when no current screen is set. It returns true even when the main
        /// conductor is not resolved yet and nothing was activated.
        /// </summary>
        private bool DisplayCurrentScreen(ViewModel screen)
        {
            if (_currentScreen == null)
            {
                return false;
            }
            if (_mainPresentationConductor != null)
            {
                _mainPresentationConductor.Activate(_RegionName, screen);
                if (screen is IViewModelVisibility)
                {
                    (screen as IViewModelVisibility).IsVisible = Visibility.Visible;
                }

                // Collapsing is skipped when the same screen is shown again, so selecting it a
                // second time keeps it visible.
                if (_previousScreen != null)
                {
                    if (_previousScreen is IViewModelVisibility)
                    {
                        if (_previousScreen != screen)
                        {
                            (_previousScreen as IViewModelVisibility).IsVisible = Visibility.Collapsed;
                        }
                    }
                }
                _previousScreen = screen;
            }
            return true;
        }        

        /// <summary>
        /// Removes through RemoveScreen only the screens the base PresentationConductor still holds
        /// in the region. The list is then cleared and set to null, which the guard checks on a
        /// second Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && screens != null)
            {
                foreach (ViewModel screen in screens)
                {
                    if (this.PresentationConductor.Contains(_RegionName, screen))
                    {
                        RemoveScreen(_RegionName, screen);
                    }
                }

                screens.Clear();
                screens = null;
            }

            base.Dispose(disposing);
        }
    }
}
