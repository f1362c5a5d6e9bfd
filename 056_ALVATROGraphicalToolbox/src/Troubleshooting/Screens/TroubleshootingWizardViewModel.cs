/*
 * Drives the troubleshooting wizard dialog. Once a view is attached, it runs the troubleshooting
 * context through an asynchronous operation and mirrors the context's progress as a growing list
 * of step rows, a progress bar and a status text. The context raises BeginHandleState,
 * EndHandleState and EndExecuteContext while it runs. Every handler queues its UI changes on the
 * WPF dispatcher, so the step added when a state begins already exists when that state's end
 * updates it. The user can cancel the run, which closes the wizard once execution returns,
 * terminate at once, or export the archive the context produced to a folder.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Threading;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
using ALVATRO.GraphicalToolbox.Troubleshooting.Dialogs;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
using ALVATRO.GraphicalToolbox.Troubleshooting.States;
using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
using CommonServiceLocator;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    /// <summary>
    /// One row in the step list; each setter raises PropertyChanged so bound rows refresh when a
    /// step finishes.
    /// </summary>
    public class TroubleshootingStepViewModel : PropertyChangedBase
    {
        private string _imagePath;
        private string _message;

        public string ImagePath
        {
            get { return _imagePath; }
            set { _imagePath = value; OnPropertyChanged("ImagePath"); }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }
    }
    
    /// <summary>
    /// Every property setter raises a change notification by name, so the strings passed to
    /// OnPropertyChanged must match the property names exactly.
    /// </summary>
    public class TroubleshootingWizardViewModel : ViewModel, ITroubleshootingWizardViewModel, IDialogViewModel
    {
        /// <summary>
        /// Relative image paths given to a finished step: the error image for a failed state, the
        /// success image for a successful one.
        /// </summary>
        public const string ErrorImagePath = "../../Images/Error.png";
        public const string SuccessImagePath = "../../Images/Success.png";

        private readonly ILocalizationProvider localizationProvider;
        private readonly IFolderBrowserDialog folderBrowserDialog;
        private readonly IMessageDialog messageDialog;
        /// <summary>
        /// Used only in the constructor, to resolve the context.
        /// </summary>
        private IServiceLocator serviceLocator;

        private ObservableCollection<TroubleshootingStepViewModel> _troubleshootingSteps;
        private bool _gatheringDataVisible;
        private bool _gatheringDataResultImageVisible;
        private string _gatheringDataResultImagePath;
        private bool _sendingReportVisible;
        private bool _sendReportResultImageVisible;
        private string _sendReportResultImagePath;
        private bool _statusReportVisible;
        private bool _progressVisible;
        private string _statusReportContent;
        private bool _closeWizardChecked;
        private string _terminateButtonText;
        private int _progressBarValue;
        private ITroubleshootingContext _troubleshootingContext;

        public ObservableCollection<TroubleshootingStepViewModel> TroubleshootingSteps
        {
            get { return _troubleshootingSteps; }
            set { _troubleshootingSteps = value; OnPropertyChanged("TroubleshootingSteps"); }
        }

        public bool GatheringDataVisible
        {
            get { return _gatheringDataVisible; }
            set { _gatheringDataVisible = value; OnPropertyChanged("GatheringDataVisible"); }
        }

        public bool GatheringDataResultImageVisible
        {
            get { return _gatheringDataResultImageVisible; }
            set { _gatheringDataResultImageVisible = value; OnPropertyChanged("GatheringDataResultImageVisible"); }
        }

        public string GatheringDataResultImagePath
        {
            get { return _gatheringDataResultImagePath; }
            set { _gatheringDataResultImagePath = value; OnPropertyChanged("GatheringDataResultImagePath"); }
        }

        public bool SendingReportVisible
        {
            get { return _sendingReportVisible; }
            set { _sendingReportVisible = value; OnPropertyChanged("SendingReportVisible"); }
        }

        public bool SendReportResultImageVisible
        {
            get { return _sendReportResultImageVisible; }
            set { _sendReportResultImageVisible = value; OnPropertyChanged("SendReportResultImageVisible"); }
        }

        public string SendReportResultImagePath
        {
            get { return _sendReportResultImagePath; }
            set { _sendReportResultImagePath = value; OnPropertyChanged("SendReportResultImagePath"); }
        }

        public bool StatusReportVisible
        {
            get { return _statusReportVisible; }
            set { _statusReportVisible = value; OnPropertyChanged("StatusReportVisible"); }
        }

        public bool ProgressVisible
        {
            get { return _progressVisible; }
            set { _progressVisible = value; OnPropertyChanged("ProgressVisible"); }
        }

        public string StatusReportContent
        {
            get { return _statusReportContent; }
            set { _statusReportContent = value; OnPropertyChanged("StatusReportContent"); }
        }
        
        public bool CloseWizardChecked
        {
            get { return _closeWizardChecked; }
            set { _closeWizardChecked = value; OnPropertyChanged("CloseWizardChecked"); }
        }

        public string TerminateButtonText
        {
            get { return _terminateButtonText; }
            set { _terminateButtonText = value; OnPropertyChanged("TerminateButtonText"); }
        }

        public int ProgressBarValue
        {
            get { return _progressBarValue; }
            set { _progressBarValue = value; OnPropertyChanged("ProgressBarValue"); }
        }

        /// <summary>
        /// Computed with no backing field, so its change is announced by hand in OnSuccess and
        /// OnFailure. It becomes true once the context's report exists and has a non-empty archive
        /// name.
        /// </summary>
        public bool ExportButtonVisible
        {
            get 
            {
                return TroubleshootingContext != null &&
                    TroubleshootingContext.Report != null &&
                    !String.IsNullOrEmpty(TroubleshootingContext.Report.ArchiveName);
            }
        }

        public ITroubleshootingContext TroubleshootingContext 
        {
            get 
            {
                return _troubleshootingContext; 
            }
            set 
            {
                // The old context's handlers are detached before switching. This stops a replaced
                // context from updating this view model and avoids attaching handlers twice.
                if (_troubleshootingContext != null)
                {
                    _troubleshootingContext.BeginHandleState -= TroubleshootingContext_BeginHandleState;
                    _troubleshootingContext.EndHandleState -= TroubleshootingContext_EndHandleState;
                    _troubleshootingContext.EndExecuteContext -= TroubleshootingContext_EndExecuteContext;
                }
                _troubleshootingContext = value;
                _troubleshootingContext.BeginHandleState += TroubleshootingContext_BeginHandleState;
                _troubleshootingContext.EndHandleState += TroubleshootingContext_EndHandleState;
                _troubleshootingContext.EndExecuteContext += 
                    new EventHandler(TroubleshootingContext_EndExecuteContext);
            }
        }

        void TroubleshootingContext_EndExecuteContext(object sender, EventArgs e)
        {
            // Success text is shown only when execution ended in a finish state; other end states
            // leave the display as the state handlers set it.
            if (_troubleshootingContext.State is IFinishState)
            {
                ExecuteInUiThread(() =>
                    {
                        ProgressVisible = false;
                        StatusReportVisible = true;
                        StatusReportContent = localizationProvider.GetLocalizedData("http://zallanex-electric.com/graphicaltoolbox/views/troubleshootingwizard", "SuccessSendingReport").Data.ToString();
                    });

                // Queued after the status update at the same dispatcher priority, so the two run
                // in order and the text is set before Closed fires.
                if (CloseWizardChecked) ExecuteInUiThread(OnClosed);
            }
        }
        
        /// <summary>
        /// Set by the Cancel command and read when the asynchronous run completes, to decide
        /// whether to close.
        /// </summary>
        public bool IsCancel { get; set; }

        public event EventHandler Closed;

        public TroubleshootingWizardViewModel(
            IController controller, 
            IServiceLocator serviceLocator,
            ILocalizationProvider localizationProvider,
            IFolderBrowserDialog folderBrowserDialog,
            IMessageDialog messageDialog)
            : base(controller)
        {
            Requires.NotNull(localizationProvider, "localizationProvider");
            this.serviceLocator = serviceLocator;
            this.localizationProvider = localizationProvider;
            this.folderBrowserDialog = folderBrowserDialog;
            this.messageDialog = messageDialog;
            // The setter subscribes to the context's events, so this must happen before execution
            // can start.
            this.TroubleshootingContext = serviceLocator.GetInstance<ITroubleshootingContext>();
            // The view model watches its own notifications: each change of View executes the Start
            // command.
            this.PropertyChanged += new PropertyChangedEventHandler(TroubleshootingWizardViewModelViewChanged);
            this.TerminateButtonText = "Cancel";
            // Assigned through the field, so no change notification is raised for it.
            _troubleshootingSteps = new ObservableCollection<TroubleshootingStepViewModel>();
            Initialize();
            // Progress is visible from the start; OnFailure, an exception from Execute, or
            // reaching a finish state hides it.
            ProgressVisible = true;
        }

        private void TroubleshootingWizardViewModelViewChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "View") Commands["Start"].Execute(null);
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            Commands.Add("Start", CommandModelFactory.Create<object>(StartTroubleshootingWizardExecuted));
            Commands.Add("Cancel", CommandModelFactory.Create<object>(CancelTroubleshootingWizardExecuted));
            Commands.Add("Terminate", CommandModelFactory.Create<object>(OnTerminateExecuted));
            Commands.Add("Export", CommandModelFactory.Create<object>(OnExportExecuted));
        }

        /// <summary>
        /// Writes the report's archive bytes to a file named after the archive in the chosen
        /// folder. FileMode.Create overwrites any existing file of that name.
        /// </summary>
        private void OnExportExecuted(object sender, ExecutedEventArgs<object> args)
        {
            if (folderBrowserDialog.ShowDialog())
            {
                try
                {
                    var troubleshootingReport = this.TroubleshootingContext.Report;
                    var path = Path.Combine(folderBrowserDialog.SelectedPath, troubleshootingReport.ArchiveName);
                    using (var file = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        file.Write(troubleshootingReport.ArchiveContent, 0, troubleshootingReport.ArchiveContent.Length);
                    }
                }
                catch (ReportExportException ex)
                {
                    ReportsExportErrorMessage(ex.InnerException.Message);
                }
                catch (IOException ex)
                {
                    // IO and access errors, such as a folder that cannot be written to, are shown
                    // through the same localized export error message.
                    ReportsExportErrorMessage(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    ReportsExportErrorMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// Formats the exception text into the localized export error template and shows it with
        /// the shared dialog label.
        /// </summary>
        private void ReportsExportErrorMessage(string exceptionMessage)
        {
            this.messageDialog.ShowDialog(
                String.Format(localizationProvider.GetLocalizedData(
                "http://zallanex-electric.com/graphicaltoolbox/troubleshooting/workitemresources", 
                "NotifyAboutExportError").Data.ToString(), exceptionMessage),
                null,
                localizationProvider.GetLocalizedData(
                "http://zallanex-electric.com/graphicaltoolbox/troubleshooting/workitemresources", 
                "DialogLabel").Data.ToString(),
                MessageDialogButton.OK,
                MessageDialogImage.None);
        }


        /// <summary>
        /// Closes immediately without cancelling the context; Cancel is the command that asks
        /// execution to stop first.
        /// </summary>
        private void OnTerminateExecuted(object sender, ExecutedEventArgs<object> args)
        {
            OnClosed();
        }

        /// <summary>
        /// Adds a new row with an empty image path. EndHandleState later fills in the last row, so
        /// each begin needs a matching end.
        /// </summary>
        private void TroubleshootingContext_BeginHandleState(object sender, EventArgs<StateProgressInfo> e)
        {
            StateProgressInfo progressInfo = e.Value;
            ExecuteInUiThread(() => TroubleshootingSteps.Add(new TroubleshootingStepViewModel { ImagePath = string.Empty, Message = progressInfo.Message }));
        }
        
        private void TroubleshootingContext_EndHandleState(object sender, EventArgs<StateProgressInfo> e)
        {
            var progressInfo = e.Value;

            Action<StateProgressInfo> @delegate;
            // Only Failure and Success are handled. Any other status throws on the thread that
            // raised the event, before anything is queued.
            switch (progressInfo.Status)
            {
                case OperationStatus.Failure:
                    @delegate = OnFailure;
                    break;
                case OperationStatus.Success:
                    @delegate = OnSuccess;
                    break;
                default:
                    throw new NotSupportedException("Not supported value of OperationStatus enum.");
            }

            this.ExecuteInUiThread(@delegate, e.Value);
        }

        /// <summary>
        /// Updates the last row, which is the one added by the matching BeginHandleState, because
        /// dispatcher operations of equal priority run in the order they were queued.
        /// </summary>
        private void OnSuccess(StateProgressInfo progressInfo)
        {
            var lastStep = TroubleshootingSteps[TroubleshootingSteps.Count - 1];
            lastStep.Message = progressInfo.Message;
            lastStep.ImagePath = SuccessImagePath;
            // Progress is cast to int for the progress bar.
            ProgressBarValue = (int)progressInfo.Progress;
            OnPropertyChanged("ExportButtonVisible");
        }

        /// <summary>
        /// Unlike success, failure also hides the progress bar and shows the state's error info as
        /// the status text.
        /// </summary>
        private void OnFailure(StateProgressInfo progressInfo)
        {
            var lastStep = TroubleshootingSteps[TroubleshootingSteps.Count - 1];
            lastStep.Message = progressInfo.Message;
            lastStep.ImagePath = ErrorImagePath;

            ProgressBarValue = (int)progressInfo.Progress;
            ProgressVisible = false;

            OnPropertyChanged("ExportButtonVisible");
            StatusReportVisible = true;
            StatusReportContent = progressInfo.ErrorInfo;
        }

        /// <summary>
        /// BeginInvoke only queues the work at DataBind priority and returns at once, so the
        /// calling thread does not wait for the UI. Both overloads need Application.Current to be
        /// set.
        /// </summary>
        private void ExecuteInUiThread(Action @delegate)
        {
            Application.Current.Dispatcher.BeginInvoke(@delegate, DispatcherPriority.DataBind, null);
        }

        private void ExecuteInUiThread<T>(Action<T> @delegate, T argument)
        {
            // The argument is wrapped in an object array, which the dispatcher passes on to the
            // delegate.
            Application.Current.Dispatcher.BeginInvoke(@delegate, DispatcherPriority.DataBind, new object[] {argument });
        }

        #region IDialogViewModel Members

        /// <summary>
        /// Always returns true; closing only raises Closed for the host.
        /// </summary>
        public bool Close()
        {
            OnClosed();
            return true;
        }

        private void OnClosed()
        {
            if (this.Closed != null)
            {
                this.Closed(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Context.Execute runs inside the AsyncOperation, and TroubleShootingEnded is handed to it
        /// as the completion handler.
        /// </summary>
        private void StartTroubleshootingWizardExecuted(object sender, ExecutedEventArgs<object> args)
        {
            var operation = new AsyncOperation<object>(TroubleShootingEnded);
            operation.Start(new object(), () =>
                                              {
                                                  try
                                                  {
                                                      TroubleshootingContext.Execute();
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      // On failure, the status text is set to the
                                                      // exception message. The exception is then rethrown
                                                      // to the operation instead of being swallowed.
                                                      ExecuteInUiThread(() =>
                                                          {
                                                              ProgressVisible = false;
                                                              StatusReportVisible = true;
                                                              StatusReportContent = ex.Message;
                                                          });
                                                      throw;
                                                  }
                                                  // The returned object carries no data; only
                                                  // completion matters.
                                                  return new object();
                                              });
            
        }

        private void TroubleShootingEnded(object sender, AsyncOperationCompletedEventArgs<object> e)
        {
            // Closing happens here only for cancellation. Normal completion leaves the wizard open
            // unless CloseWizardChecked closed it on reaching a finish state.
            if (IsCancel) Close();
        }

        private void CancelTroubleshootingWizardExecuted(object sender, ExecutedEventArgs<object> args)
        {
            // The flag is set before the context is asked to stop, so it is already true when
            // execution returns and TroubleShootingEnded checks it.
            IsCancel = true;
            this.TroubleshootingContext.CancelExecute();
        }
    }
}
