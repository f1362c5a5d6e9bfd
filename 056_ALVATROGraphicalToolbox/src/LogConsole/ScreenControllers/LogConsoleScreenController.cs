/*
 * Places the log console view model into a named presentation region and activates or deactivates
 * it there. The view model is created once per controller, and RegionName has to be set before
 * either show or hide is called.
 */
using System;
using CommonServiceLocator;
using ALVATRO.GraphicalToolbox.LogConsole.Screens;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.GraphicalToolbox.LogConsole.ScreenControllers
{
    public class LogConsoleScreenController : ScreenController, ILogConsoleScreenController
    {

        #region properties ------------------------------------------------------------------
        public string RegionName { get; set; }

        public ILogConsoleViewModel LogConsoleViewModel { get; private set; }

        #endregion

        #region constructors ------------------------------------------------------------------
        public LogConsoleScreenController(WorkItem workItem) 
            : base(workItem)
        {
            LogConsoleViewModel = workItem.With<ILogConsoleScreenController>(this).GetInstance<ILogConsoleViewModel>();
        }

        #endregion
        
        #region methods ------------------------------------------------------------------
        public void ShowLogConsole()
        {   
            //if the log console is not added to the region, add it
            if (!PresentationConductor.Contains(RegionName, LogConsoleViewModel as ViewModel))
                PresentationConductor.AddViewModel(RegionName, LogConsoleViewModel as ViewModel);

            //activate it
            PresentationConductor.FindRegion(RegionName).Activate(LogConsoleViewModel);
        }

        public void HideLogConsole()
        {   
            //if the log console is contained
            if (PresentationConductor.Contains(RegionName, LogConsoleViewModel as ViewModel))
                PresentationConductor.Deactivate(RegionName, LogConsoleViewModel as ViewModel);
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Disposing takes the console off screen through the same deactivation path.
            if(disposing)
                HideLogConsole();
        }

        #endregion

    }
}
