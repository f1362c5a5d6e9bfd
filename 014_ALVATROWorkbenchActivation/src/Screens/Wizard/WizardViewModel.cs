using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Activation.Screens.Wizard
{
    /// <summary>
    /// The wizard dialog: it shows the view of the current screen.
    /// </summary>
    public class WizardViewModel : ViewModel<IWizardController>, IDialogViewModel
    {
        private object current;

        public WizardViewModel(IWizardController controller) : base(controller)
        {
            Initialize();
        }

        public event EventHandler Closed;

        /// <summary>
        /// The view of the screen shown.
        /// </summary>
        public object Current
        {
            get { return this.current; }
            set
            {
                this.current = value;
                OnPropertyChanged("Current");
            }
        }

        public bool Close()
        {
            Event.Raise(this.Closed, this);
            this.Controller.Closed();
            return true;
        }
    }
}
