/*
 * View model for the commercial license dialog. Its commands forward Exit, Check, Continue and
 * Activate to ICommercialController, and its properties are set by the controller to describe the
 * license state. Setting Feature switches the dialog to feature mode, which turns AllowTrial off
 * and supplies the feature message. Days drives the remaining-days text. The view model subscribes
 * weakly to culture changes from the localization provider, so RemainingMessage is re-read in the
 * new language without the provider keeping the view model alive.
 */
using System;
using System.Windows;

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

namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial
{
    public class CommercialViewModel : ViewModel<ICommercialController>, IDialogViewModel, IWeakEventListener
    {
        private const string ResourceKey = "http://zallanex-electric.com/2014/licensing/commercial";
        public CommercialViewModel(ILocalizationProvider localizationProvider, ICommercialController controller)
            : base(controller)
        {
            Requires.NotNull(localizationProvider, "localizationProvider");
            this.localizationProvider = localizationProvider;
            Initialize();
        }

        /// <summary>
        /// Only the Activate command has a can-execute handler, and it reads the activate flag set
        /// through CanActivate.
        /// </summary>
        protected override void InitializeComponent() {
            CultureChangedEventManager.AddListener(localizationProvider, this);
            Commands.Add("Exit", CommandModelFactory.Create<object>(OnExit));
            Commands.Add("Check", CommandModelFactory.Create<object>(OnCheck));
            Commands.Add("Continue", CommandModelFactory.Create<object>(OnContinue));
            Commands.Add("Activate", CommandModelFactory.Create<object>(OnCanActivate, OnActivate));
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

        private void OnCanActivate(object sender, CanExecuteEventArgs<object> e) {
            e.CanExecute = activate;
        }

        private void OnActivate(object sender, ExecutedEventArgs<object> e) {
            Controller.Activate();
        }
        public event EventHandler Closed;

        public bool Close() {
            OnClosed();
            Controller.Exit();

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
        /// RaiseCanExecuteChanged makes bound controls re-query OnCanActivate after the flag
        /// changes.
        /// </summary>
        public bool CanActivate {
            get { return activate; }
            set {
                activate = value;
                OnPropertyChanged("Activate");
                Commands["Activate"].RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// True only when the license settings allow a trial and no feature is set; the Feature
        /// setter re-raises this property.
        /// </summary>
        public bool AllowTrial {
            get { return LicenseSetting.AllowTrial && feature == null; }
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

        /// <summary>
        /// Also notifies RemainingMessage, whose text depends on the day count.
        /// </summary>
        public uint Days {
            get { return days; }
            set {
                days = value;
                OnPropertyChanged("Days");
                OnPropertyChanged("RemainingMessage");
            }
        }

        /// <summary>
        /// Uses the plural format only above one day: Days = 3 formats RemainingMessage with 3,
        /// while 0 or 1 returns the fixed Remaining1Message text.
        /// </summary>
        public string RemainingMessage {
            get {
                if (days > 1) {
                    return string.Format(localizationProvider.GetString(ResourceKey, "RemainingMessage"), days);
                }
                return localizationProvider.GetString(ResourceKey, "Remaining1Message");
            }
        }

        public string Feature {
            get { return feature; }
            set {
                feature = value;
                OnPropertyChanged("Feature");
                OnPropertyChanged("FeatureMessage");
                OnPropertyChanged("CommercialDialogs");
                OnPropertyChanged("AllowTrial");
            }
        }

        public string FeatureMessage {
            // A null feature is formatted as an empty string.
            get { return string.Format(localizationProvider.GetString(ResourceKey, "FeatureMessage"), feature ?? string.Empty); }
        }

        public bool CommercialDialogs {
            get { return feature != null; }
        }

        /// <summary>
        /// Returns true only for culture-change events, which refresh RemainingMessage; events from
        /// other managers are reported as unhandled.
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
        private string feature;
        private bool enabled = true;
        private bool activate = true;
    }
}
