/*
 * View model for the broken-license dialog. Its Exit and Check commands and its Close method
 * forward to the IBrokenController, and Enabled lets the controller disable the view while a
 * checkout runs.
 */
using System;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Resources;
using Microsoft.Practices.Unity;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Broken
{
    public class BrokenViewModel : ViewModel<IBrokenController>, IDialogViewModel
    {
        public BrokenViewModel(IBrokenController controller) : base(controller)
        {
            Initialize();
        }

        protected override void InitializeComponent() {
            Commands.Add("Exit", CommandModelFactory.Create<object>(OnExit));
            Commands.Add("Check", CommandModelFactory.Create<object>(OnCheck));
        }

        private void OnExit(object sender, ExecutedEventArgs<object> e) {
            Controller.Exit();
        }

        private void OnCheck(object sender, ExecutedEventArgs<object> e) {
            Controller.Check();
        }
        public event EventHandler Closed;

        /// <summary>
        /// Raises Closed before asking the controller to exit, and always returns true, so a close
        /// request is never refused.
        /// </summary>
        public bool Close() {
            OnClosed();
            Controller.Exit();

            return true;
        }

        private void OnClosed() {
            Event.Raise(Closed, this);
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set {
                enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        private bool enabled = true;
    }
}
