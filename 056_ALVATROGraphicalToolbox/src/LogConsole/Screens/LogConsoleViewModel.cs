/*
 * Top-level view model of the log console: holds the localized title, exposes the typed model
 * through which the provider appends columns and rows, and builds a nested grid view model over
 * that model's grid data. The grid view model shares the controller, commands and event broker and
 * is tagged as coming from the log console view.
 */
using Infragistics.Windows.DataPresenter;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.GraphicalToolbox.LogConsole.ScreenControllers;
using ALVATRO.GraphicalToolbox.EventLogGrid;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Events;

namespace ALVATRO.GraphicalToolbox.LogConsole.Screens
{
    public class LogConsoleViewModel : ViewModel<ILogConsoleScreenController, LogConsoleModelView>, ILogConsoleViewModel
    {
        #region properties ------------------------------------------------------------------

        public EventLogGridViewModel EventLogGridViewModel { get; private set; }
        /// <summary>
        /// Explicit interface implementation so callers holding ILogConsoleViewModel get the base
        /// Model typed as LogConsoleModelView.
        /// </summary>
        LogConsoleModelView ILogConsoleViewModel.Model
        {
            get { return base.Model; }
        }

        private ILocalizedData title;
        public ILocalizedData Title 
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        #endregion
        #region constructors ------------------------------------------------------------------

        public LogConsoleViewModel(
            ILogConsoleScreenController logConsoleScreenController,
            LogConsoleModelView logConsoleModelView, 
            ICommandRepository commands,
            // pass down the event broker object with the ILogConsoleViewModel
            IEventBroker eventBroker)
            : base(logConsoleScreenController, logConsoleModelView)
        {
            Initialize();

            Commands = commands;

            //create the eventloggridviewmodel
            EventLogGridViewModel = new EventLogGridViewModel(logConsoleScreenController, commands, (EventLogGridModelView)Model.EventLogGridModelView, eventBroker);
            // The cast in the line above throws InvalidCastException when the model holds another
            // grid implementation; filtering is switched on for this grid and OriginalSource tags
            // it with the log console contract.
            EventLogGridViewModel.IsFilteringOn = true;
            EventLogGridViewModel.OriginalSource = EventLogGridContracts.LogConsoleView;

        }
        #endregion
    }
}
