using System;

using ALVATRO.Workbench.Hosting.Licensing.Controllers;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connected
{
    /// <summary>
    /// View model of the dialog shown when the licensing server cannot be reached: try again online, or register
    /// with the licence manager installed on this computer.
    /// </summary>
    public class ConnectedViewModel : ViewModel<IConnectedController>, IDialogViewModel
    {
        public ConnectedViewModel(IConnectedController controller) : base(controller)
        {
            Initialize();
        }

        protected override void InitializeComponent() {
            Commands.Add("Online", CommandModelFactory.Create<object>(OnOnline));
            Commands.Add("Offline", CommandModelFactory.Create<object>(OnCanOffline, OnOffline));
            Commands.Add("Cancel", CommandModelFactory.Create<object>(OnCancel));
        }

        private void OnOnline(object sender, ExecutedEventArgs<object> e) {
            OnClosed();
            Controller.Submit(true);
        }

        /// <summary>
        /// The licence manager can be launched only when it is installed on this computer.
        /// </summary>
        private void OnCanOffline(object sender, CanExecuteEventArgs<object> e) {
            e.CanExecute = Offline.Available;
        }

        private void OnOffline(object sender, ExecutedEventArgs<object> e) {
            OnClosed();
            Controller.Submit(false);
        }

        private void OnCancel(object sender, ExecutedEventArgs<object> e) {
            OnClosed();
        }

        public event EventHandler Closed;

        public bool Close() {
            return true;
        }

        private void OnClosed() {
            Event.Raise(Closed, this);
        }
    }
}
