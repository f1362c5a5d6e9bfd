/*
 * Periodically asks the user whether to send stored troubleshooting reports, and opens the report
 * dialog if they agree. Start runs one check right away, then creates a System.Timers.Timer whose
 * Elapsed handler repeats the check. Each check stops the current timer and asks only when reports
 * exist, the reminder period has passed and the network is connected; a finally block then builds
 * a fresh timer. The question is marshalled to the dispatcher thread because timer events arrive
 * on a pool thread. The time of each question is saved through the parameters service, and later
 * checks read it to decide whether to ask again.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    using System;
    using System.Linq;
    using System.Windows.Threading;
    using CommonServiceLocator;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Configuration;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Screens;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Controllers;
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Parameters;
    using ALVATRO.ToolPattern.Parameters.Contexts;
    using ALVATRO.ToolPattern.Presentation.Dialogs;
    using ALVATRO.ToolPattern.Presentation.ScreenControllers;
    using ALVATRO.ToolPattern.Unity;
    using ALVATRO.ToolPattern.WorkItems;
    using System.Timers;

    public class ReportNotifierScreenController : ScreenController, IReportNotifierScreenController
    {
        /// <summary>
        /// Replaced by a new instance after every check that runs from the timer. It is still null
        /// during the first check in Start, which is how ProcessNotify knows to skip its stop and
        /// restart steps there.
        /// </summary>
        private Timer internalTimer;
        private readonly INetworkService networkService;
        private readonly IReportStorageManager reportManager;
        private readonly IParametersService parametersService;
        private readonly ILocalizationProvider localizationProvider;
        private readonly IMessageDialog messageDialog;
        private readonly IDialogManager dialogManager;
        private readonly Dispatcher dispatcher;
        private readonly IServiceLocator serviceLocator;

        public bool HasReports
        {
            get { return reportManager.Reports.Any(); }
        }

        public bool IsConnectionAvailiable
        {
            get { return networkService.Status == InternetConnectionState.Connected; }
        }

        public bool RemindTimeElapsed
        {
            // True when no settings are stored or no question has been asked yet. Otherwise it is
            // true once the last question time plus RemindIn is reached: a question asked at 09:00
            // with a RemindIn of 2 hours gives true from 11:00.
            get
            {
                var settings = this.GetSettings();

                if (settings == null)
                {
                    return true;
                }

                if (settings.RecentlyAsked.HasValue)
                {
                    return DateTime.Now >= settings.RecentlyAsked.Value + settings.RemindIn;
                }
                else
                {
                    return true;
                }
            }
        }

        public ReportNotifierScreenController(WorkItem workItem,
                                              IServiceLocator serviceLocator,
                                              Dispatcher dispatcher,
                                              ILocalizationProvider localizationProvider,
                                              IMessageDialog messageDialog,
                                              IDialogManager dialogManager,
                                              INetworkService networkService,
                                              IReportStorageManager reportManager,
                                              IParametersService parametersService)
            : base(workItem)
        {
            Requires.NotNull(serviceLocator, "serviceLocator");
            Requires.NotNull(dispatcher, "dispatcher");
            Requires.NotNull(localizationProvider, "localizationProvider");
            Requires.NotNull(messageDialog, "messageDialog");
            Requires.NotNull(dialogManager, "dialogManager");
            Requires.NotNull(networkService, "networkService");
            Requires.NotNull(reportManager, "reportManager");
            Requires.NotNull(parametersService, "parametersService");

            this.serviceLocator = serviceLocator;
            this.dispatcher = dispatcher;
            this.localizationProvider = localizationProvider;
            this.messageDialog = messageDialog;
            this.dialogManager = dialogManager;
            this.networkService = networkService;
            this.reportManager = reportManager;
            this.parametersService = parametersService;
        }

        protected override void Start()
        {
            // The first check runs before any timer exists, so ProcessNotify neither stops nor
            // restarts one here, and StartInternalTimer below creates the first timer.
            ProcessNotify();

            // setting up running service, it checks when it's needed to notify users
            StartInternalTimer();

            base.Start();
        }

        private void StartInternalTimer()
        {
            var settings = this.GetSettings();

            // if period is less than 5 minutes...
            var defaultperiod = new TimeSpan(0, 0, 5, 0);

            internalTimer = new Timer();
            // CheckEvery is used only when it is at least five minutes; missing settings or a
            // shorter period fall back to 300000 ms. For example, a CheckEvery of 2 minutes gives
            // 300000 ms and 10 minutes gives 600000 ms.
            internalTimer.Interval = settings != null && settings.CheckEvery >= defaultperiod ? settings.CheckEvery.TotalMilliseconds : defaultperiod.TotalMilliseconds;
            internalTimer.Elapsed += InternalTimerElapsed;
            internalTimer.Enabled = true;
            internalTimer.Start();
        }

        private void StopInternalTimer()
        {
            // Detaching the handler means this instance raises no further checks once stopped,
            // even though ProcessNotify then replaces it with a new timer.
            internalTimer.Elapsed -= InternalTimerElapsed;
            internalTimer.Stop();
        }

        private void InternalTimerElapsed(object sender, ElapsedEventArgs e)
        {
            ProcessNotify();
        }

        private void ProcessNotify()
        {
            try
            {
                if (internalTimer != null)
                {
                    // Stopping first keeps the timer from starting another check while the
                    // question is pending, since Notify waits for ShowMessage to finish on the
                    // dispatcher.
                    StopInternalTimer();
                }

                // All three conditions must hold, and && stops at the first false one, so the
                // settings and network status are read only when reports exist.
                if (HasReports && RemindTimeElapsed && IsConnectionAvailiable)
                {
                    Notify();
                    // The time is saved whether the user answered Yes or No, so either answer
                    // postpones the next question by RemindIn.
                    SaveLastNotification();
                }
            }
            finally
            {
                if (internalTimer != null)
                {
                    // The finally block restarts the schedule even when a check throws. It reads
                    // CheckEvery again, so a changed setting takes effect from the next interval.
                    StartInternalTimer();
                }
            }
        }

        /// <summary>
        /// Notify users that they can send reports to the developers
        /// </summary>
        public void Notify()
        {
            // Invoke runs ShowMessage on the dispatcher's thread and waits for it, because the
            // timer raises Elapsed on a pool thread and the dialog must run on the UI thread.
            dispatcher.Invoke(new Action(ShowMessage));
        }

        private void ShowMessage()
        {
            var result = messageDialog.ShowDialog(GetLocalizedData("AskForNotifyActionMessage"),
                                   null,
                                   GetLocalizedData("DialogLabel"),
                                   MessageDialogButton.YesNo, MessageDialogImage.Question,
                                   MessageDialogResult.None);

            if (result == MessageDialogResult.Yes)
            {
                // The view model is resolved with this controller supplied as IController and is
                // shown only after a Yes; any other result does nothing.
                var viewModel = serviceLocator.With((IController)this).GetInstance<IReportNotifierViewModel>();
                dialogManager.Show(viewModel);
            }
        }

        private ILocalizedData GetLocalizedData(string name)
        {
            return localizationProvider.GetLocalizedData("http://zallanex-electric.com/graphicaltoolbox/troubleshooting/workitemresources", name);
        }

        private IReportNotifierSettings GetSettings()
        {
            return parametersService.GetValue<IReportNotifierSettings>("http://zallanex-electric.com/parameters/general/troubleshooting/reportnotifiersettings");
        }

        private void SetSettings(IReportNotifierSettings settings)
        {
            parametersService.SetValue("http://zallanex-electric.com/parameters/general/troubleshooting/reportnotifiersettings", settings);
        }

        private void SaveLastNotification()
        {
            var settings = this.GetSettings();

            if (settings == null)
            {
                // When no settings are stored, a new ReportNotifierSettings is created, so the
                // first question also creates the stored entry.
                settings = new ReportNotifierSettings();
            }

            settings.RecentlyAsked = DateTime.Now;

            SetSettings(settings);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer exists only after Start, so a controller disposed before it starts has
            // nothing to stop.
            if (disposing && this.internalTimer != null)
            {
                this.StopInternalTimer();
                this.internalTimer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
