/*
 * View model of the free-licence registration dialog, holding its trial, checkout and e-mail state
 * and forwarding each command to the IFreeController. InitializeComponent registers the commands,
 * each of which calls one controller method. Activate and ActivateByEmail also have can-execute
 * handlers that read activateLM and email. The CanActivateLM and Email setters raise
 * CanExecuteChanged so bound buttons re-query those handlers. RemainingMessage is built from the
 * localization provider and is re-announced when Days changes or a culture-changed weak event
 * arrives.
 */
using System;
using System.Windows;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Free
{
    /// <summary>
    /// View model for the free licence (registration) dialog: trial days left, the e-mail registration once the
    /// licensing server is reachable, and the commands of the free controller.
    /// </summary>
    public class FreeViewModel : ViewModel<IFreeController>, IDialogViewModel, IWeakEventListener
    {
        /// <summary>
        /// Resource set key passed with each string name to localizationProvider.GetString.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/2014/licensing/free";

        public FreeViewModel(ILocalizationProvider localizationProvider, IFreeController controller)
            : base(controller)
        {
            // A null provider is rejected before the culture listener is added to it or any string
            // is read through it.
            Requires.NotNull(localizationProvider, "localizationProvider");
            this.localizationProvider = localizationProvider;
            Initialize();
        }

        /// <summary>
        /// Setters look commands up by the keys "Activate" and "ActivateByEmail", so a key renamed
        /// here must also be renamed there.
        /// </summary>
        protected override void InitializeComponent() {
            CultureChangedEventManager.AddListener(localizationProvider, this);
            Commands.Add("Exit", CommandModelFactory.Create<object>(OnExit));
            Commands.Add("Check", CommandModelFactory.Create<object>(OnCheck));
            Commands.Add("Continue", CommandModelFactory.Create<object>(OnContinue));
            Commands.Add("Activate", CommandModelFactory.Create<object>(OnCanActivate, OnActivate));
            Commands.Add("Register", CommandModelFactory.Create<object>(OnRegister));
            Commands.Add("ActivateByEmail", CommandModelFactory.Create<object>(OnCanActivateByEmail, OnActivateByEmail));
            Commands.Add("CreateAccount", CommandModelFactory.Create<object>(OnCreateAccount));
            Commands.Add("SkipForever", CommandModelFactory.Create<object>(OnSkipForever));
        }

        private void OnExit(object sender, ExecutedEventArgs<object> e) {
            Controller.Exit();
        }

        private void OnCheck(object sender, ExecutedEventArgs<object> e) {
            Controller.Check();
        }

        private void OnContinue(object sender, ExecutedEventArgs<object> e) {
            Controller.Continue();
        }

        /// <summary>
        /// Enabled only while activateLM is true; the field starts true, and CanActivateLM can
        /// switch it off.
        /// </summary>
        private void OnCanActivate(object sender, CanExecuteEventArgs<object> e) {
            e.CanExecute = activateLM;
        }

        private void OnActivate(object sender, ExecutedEventArgs<object> e) {
            Controller.Activate();
        }

        private void OnRegister(object sender, ExecutedEventArgs<object> e) {
            Controller.Register();
        }

        /// <summary>
        /// A null, empty or whitespace-only address such as "  " leaves the command disabled.
        /// </summary>
        private void OnCanActivateByEmail(object sender, CanExecuteEventArgs<object> e) {
            e.CanExecute = !string.IsNullOrWhiteSpace(email);
        }

        private void OnActivateByEmail(object sender, ExecutedEventArgs<object> e) {
            Controller.Activate(email.Trim());
        }

        private void OnCreateAccount(object sender, ExecutedEventArgs<object> e) {
            Controller.CreateAccount();
        }

        private void OnSkipForever(object sender, ExecutedEventArgs<object> e) {
            Controller.SkipForever();
        }

        public event EventHandler Closed;

        /// <summary>
        /// Closing raises Closed and then asks the controller to exit; the controller decides whether the process
        /// ends (no licence and a required registration).
        /// </summary>
        public bool Close() {
            // Closed is raised before the controller's Exit, so listeners learn of the close
            // before the controller acts on it.
            OnClosed();
            Controller.Exit();

            // Always true: closing is never refused here.
            return true;
        }

        private void OnClosed() {
            Event.Raise(Closed, this);
        }

        public bool Enabled {
            get { return enabled; }
            set {
                enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// False while the licence manager runs.
        /// </summary>
        public bool CanActivateLM {
            get { return activateLM; }
            set {
                activateLM = value;
                OnPropertyChanged("CanActivateLM");
                // Makes the Activate command re-run OnCanActivate with the new flag.
                Commands["Activate"].RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// True once the licensing server answered: the e-mail registration is shown.
        /// </summary>
        public bool Registrating {
            get { return registrating; }
            set {
                registrating = value;
                OnPropertyChanged("Registrating");
            }
        }

        public string Email {
            get { return email; }
            set {
                email = value;
                OnPropertyChanged("Email");
                // Each keystroke bound to Email re-evaluates OnCanActivateByEmail, enabling the
                // register button once the text is non-blank.
                Commands["ActivateByEmail"].RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The registration may be skipped for good only when the licence settings say it is optional.
        /// </summary>
        public bool OptionalRegistration {
            get { return LicenseSetting.OptionalRegistration; }
        }

        public bool Trial {
            get { return trial; }
            set {
                trial = value;
                OnPropertyChanged("Trial");
            }
        }

        public CheckoutResult CheckoutStatus {
            get { return status; }
            set {
                status = value;
                OnPropertyChanged("CheckoutStatus");
            }
        }

        public uint Days {
            get { return days; }
            set {
                days = value;
                OnPropertyChanged("Days");
                // RemainingMessage is derived from days, so it is announced together with Days.
                OnPropertyChanged("RemainingMessage");
            }
        }

        public string RemainingMessage {
            get {
                // With days = 5, the RemainingMessage pattern's {0} is replaced by 5; a value of 1
                // or 0 falls through to the last-day text.
                if (days > 1) {
                    return string.Format(localizationProvider.GetString(ResourceKey, "RemainingMessage"), days);
                }
                return localizationProvider.GetString(ResourceKey, "Remaining1Message");
            }
        }

        /// <summary>
        /// On a culture change, only RemainingMessage is re-announced, as it is the only text this
        /// class builds itself; events from any other manager return false.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            if (managerType == typeof(CultureChangedEventManager)) {
                OnPropertyChanged("RemainingMessage");
                return true;
            }
            return false;
        }

        private readonly ILocalizationProvider localizationProvider;
        private bool trial;
        private CheckoutResult status;
        private uint days;
        private string email;
        /// <summary>
        /// The dialog starts enabled until the Enabled property is set false.
        /// </summary>
        private bool enabled = true;
        private bool activateLM = true;
        private bool registrating;
    }
}
