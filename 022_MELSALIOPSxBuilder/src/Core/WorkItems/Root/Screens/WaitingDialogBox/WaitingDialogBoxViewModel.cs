using System;
using MELSALIO.Common.Interface.Application;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.PSxBuilder.Utilities.Services;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.WaitingDialogBox
{
    /// <summary>
    /// Empty model that fills the ModelView type parameter of the dialog view model.
    /// </summary>
    public class DummyModel : ModelView
    {
        public DummyModel()
        {

        }
    }

    public class WaitingDialogBoxViewModel : ViewModel<SingleScreenController, DummyModel>,IDialogViewModel,IRegionAware
    {

        public WaitingDialogBoxViewModel(SingleScreenController screenController, DummyModel modelView)
            : base(screenController, modelView)
        {
            Initialize();

            // Registers only after Initialize, so navigation receives a fully set up view model.
            NavigationService.Instance.RegisterNavigationPopupViewModel(this);
        }

        /// <summary>
        /// Always succeeds and raises Closed.
        /// </summary>
        public bool Close()
        {
            OnClosed();

            return true;
        }

        public event EventHandler Closed;

        private void OnClosed()
        {
            // The local copy keeps a handler removed between the null check and the call from
            // causing a NullReferenceException.
            EventHandler handler = Closed;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        #region Region of IRegionAware
        /// <summary>
        /// Event which is raised when this module is notified that it has been added to a RegionViewManager.
        /// </summary>
        /// <param name="regionName">The name of the region the view has been added to.</param>
        public void Added(string regionName)
        {
        }

        /// <summary>
        /// Event which is raised when this module is notified that it has been removed from a RegionViewManager.
        /// </summary>
        /// <param name="regionName">The name of the region the view has been removed from.</param>
        public void Removed(string regionName)
        {
        }
        #endregion
      



    }
}
