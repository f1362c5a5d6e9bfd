using System;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connecting
{
    /// <summary>
    /// View model of the dialog shown while the licensing server is contacted; cancelling stops the check.
    /// </summary>
    public class ConnectingViewModel : ViewModel<IConnectingController>, IDialogViewModel
    {
        public ConnectingViewModel(IConnectingController controller) : base(controller)
        {
            Initialize();
        }

        protected override void InitializeComponent() {
            Commands.Add("Cancel", CommandModelFactory.Create<object>(OnCancel));
        }

        /// <summary>
        /// Cancel closes the dialog, which cancels the check (see <see cref="Close"/>).
        /// </summary>
        private void OnCancel(object sender, ExecutedEventArgs<object> e) {
            if (Close()) {
                OnClosed();
            }
        }

        public event EventHandler Closed;

        /// <summary>
        /// Closing the dialog by the user stops the pending check; when the controller closes it after the check,
        /// the check is over and cancelling it again does nothing.
        /// </summary>
        public bool Close() {
            Controller.Cancel();
            return true;
        }

        private void OnClosed() {
            Event.Raise(Closed, this);
        }
    }
}
