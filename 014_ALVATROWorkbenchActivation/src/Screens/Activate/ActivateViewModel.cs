/*
 * Holds the activation screen's fields and forwards its three commands to the controller: Activate
 * sends the entered values, Request asks for the key-request screen, and Cancel ends the wizard.
 */
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Activation.Screens.Activate
{
    /// <summary>
    /// The activation screen: the user, the organization and the activation key; or a request for a key.
    /// </summary>
    public class ActivateViewModel : ViewModel<IActivateController>
    {
        private string user;
        private string organization;
        private string serial;
        private bool failed;

        public ActivateViewModel(IActivateController controller) : base(controller)
        {
            Initialize();
        }

        protected override void InitializeComponent()
        {
            Commands.Add("Activate", CommandModelFactory.Create<object>(OnCanActivate, OnActivate));
            Commands.Add("Request", CommandModelFactory.Create<object>(OnRequest));
            Commands.Add("Cancel", CommandModelFactory.Create<object>(OnCancel));
        }

        private void OnCanActivate(object sender, CanExecuteEventArgs<object> e)
        {
            // The Activate command stays disabled while the key is null, empty or only whitespace.
            e.CanExecute = !string.IsNullOrWhiteSpace(this.serial);
        }

        private void OnActivate(object sender, ExecutedEventArgs<object> e)
        {
            // Spaces around the key are removed before it is sent. Trim meets a non-empty value
            // whenever the can-execute check above has allowed the command.
            Controller.Activate(this.user, this.organization, this.serial.Trim());
        }

        private void OnRequest(object sender, ExecutedEventArgs<object> e)
        {
            Controller.Requested();
        }

        private void OnCancel(object sender, ExecutedEventArgs<object> e)
        {
            Controller.Canceled();
        }

        public string User
        {
            get { return this.user; }
            set
            {
                this.user = value;
                OnPropertyChanged("User");
            }
        }

        public string Organization
        {
            get { return this.organization; }
            set
            {
                this.organization = value;
                OnPropertyChanged("Organization");
            }
        }

        public string Serial
        {
            get { return this.serial; }
            set
            {
                this.serial = value;
                OnPropertyChanged("Serial");
                // The Activate command is re-evaluated on every change to the key, so its enabled
                // state follows what is typed.
                Commands["Activate"].RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// True when the last key did not license the product.
        /// </summary>
        public bool Failed
        {
            get { return this.failed; }
            set
            {
                this.failed = value;
                OnPropertyChanged("Failed");
            }
        }
    }
}
