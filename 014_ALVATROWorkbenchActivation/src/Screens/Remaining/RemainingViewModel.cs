/*
 * Shows the trial's remaining days, or that the trial has ended, and offers two commands:
 * Activate, which asks the controller for the key screen, and Continue, which can run only while
 * the trial has not expired. RemainingMessage is not stored but computed on each read from the
 * localization provider, so the Days and Expired setters also announce it as changed.
 */
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Activation.Screens.Remaining
{
    /// <summary>
    /// The first screen: the days left of the trial; activate now, or continue while the trial lasts.
    /// </summary>
    public class RemainingViewModel : ViewModel<IRemainingController>
    {
        /// <summary>
        /// Resource set that both messages are read from through the localization provider.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/2013/activation/remaining";

        private readonly ILocalizationProvider localizationProvider;
        private int days;
        private bool expired;

        public RemainingViewModel(ILocalizationProvider localizationProvider, IRemainingController controller) : base(controller)
        {
            Requires.NotNull(localizationProvider, "localizationProvider");
            this.localizationProvider = localizationProvider;
            Initialize();
        }

        protected override void InitializeComponent()
        {
            Commands.Add("Activate", CommandModelFactory.Create<object>(OnActivate));
            Commands.Add("Continue", CommandModelFactory.Create<object>(OnCanContinue, OnContinue));
        }

        private void OnActivate(object sender, ExecutedEventArgs<object> e)
        {
            Controller.Activate();
        }

        /// <summary>
        /// Only a trial that has not ended can go on.
        /// </summary>
        private void OnCanContinue(object sender, CanExecuteEventArgs<object> e)
        {
            e.CanExecute = !this.expired;
        }

        private void OnContinue(object sender, ExecutedEventArgs<object> e)
        {
            Controller.Continue();
        }

        public int Days
        {
            get { return this.days; }
            set
            {
                this.days = value;
                OnPropertyChanged("Days");
                // RemainingMessage depends on Days, so views bound to it are told to refresh too.
                OnPropertyChanged("RemainingMessage");
            }
        }

        public bool Expired
        {
            get { return this.expired; }
            set
            {
                this.expired = value;
                OnPropertyChanged("Expired");
                OnPropertyChanged("RemainingMessage");
                // Expired decides whether Continue may run, so its can-execute state is checked
                // again.
                Commands["Continue"].RaiseCanExecuteChanged();
            }
        }

        public string RemainingMessage
        {
            get
            {
                // An expired trial gets the ExpiredMessage text as it is. Otherwise the
                // RemainingMessage text is formatted with the days as argument 0, so with 12 days
                // the placeholder {0} becomes 12.
                return this.expired
                    ? this.localizationProvider.GetString(ResourceKey, "ExpiredMessage")
                    : string.Format(this.localizationProvider.GetString(ResourceKey, "RemainingMessage"), this.days);
            }
        }
    }
}
