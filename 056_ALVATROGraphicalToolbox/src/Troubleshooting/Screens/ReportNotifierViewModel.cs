/*
 * Backs a dialog that lists stored troubleshooting reports and lets the user export a selection to
 * a folder, send all of them, or close. Three commands are registered under the public name
 * constants, and each handler calls the model and then reports the outcome through the message
 * dialog. All message texts come from one localization resource set. Export and Send can both
 * delete reports from the model. The dialog raises Closed either on request or when an export
 * leaves no reports behind.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.GraphicalToolbox.Troubleshooting.Dialogs;
using ALVATRO.GraphicalToolbox.Troubleshooting.Data;
using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
using Infragistics.Windows.DataPresenter;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    /// <summary>
    /// Implements the dialog contract as well as the view-model base, so a host can subscribe to
    /// Closed to dismiss the window.
    /// </summary>
    public class ReportNotifierViewModel : ViewModel<IController, ReportNotifierModelView>, IReportNotifierViewModel, IDialogViewModel
    {
        /// <summary>
        /// Keys for the Commands dictionary; anything that looks a command up must use exactly the
        /// same string.
        /// </summary>
        public const string CloseCommand = "Close";
        public const string SendCommand = "Send";
        public const string ExportCommand = "Export";

        private readonly IFolderBrowserDialog folderBrowserDialog;
        private readonly IMessageDialog messageDialog;
        private readonly ILocalizationProvider localizationProvider;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportNotifierViewModel"/> class.
        /// </summary>
        /// <param name="controller">The controller.</param>
        /// <param name="modelView">The model.</param>
        /// <param name="commandRepository">The command repository.</param>
        /// <param name="folderBrowserDialog">The folder dialog.</param>
        /// <param name="messageDialog">The message dialog.</param>
        /// <param name="localizationProvider">The localization provider.</param>
        public ReportNotifierViewModel(IController controller, 
            ReportNotifierModelView modelView,
            ICommandRepository commandRepository,
            IFolderBrowserDialog folderBrowserDialog,
            IMessageDialog messageDialog,
            ILocalizationProvider localizationProvider)
            : base(controller, modelView)
        {
            // Only these three dependencies are checked here; controller and modelView go straight
            // to the base constructor.
            Requires.NotNull(folderBrowserDialog, "folderBrowserDialog");
            Requires.NotNull(messageDialog, "messageDialog");
            Requires.NotNull(localizationProvider, "localizationProvider");

            this.Model = modelView;
            this.folderBrowserDialog = folderBrowserDialog;
            this.messageDialog = messageDialog;
            this.localizationProvider = localizationProvider;
            // Called only after every field is assigned, so anything initialization triggers
            // already sees the dialogs and the provider.
            Initialize();
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            this.Commands.Add(CloseCommand, CommandModelFactory.Create<object>(OnCloseExecuted));
            this.Commands.Add(SendCommand, CommandModelFactory.Create<object>(OnSendExecuted));
            this.Commands.Add(ExportCommand, CommandModelFactory.Create<SelectedRecordCollection>(OnExportExecuted));
        }

        /// <summary>
        /// Nothing happens when the folder dialog is cancelled.
        /// </summary>
        private void OnExportExecuted(object sender, ExecutedEventArgs<SelectedRecordCollection> e)
        {
            if (folderBrowserDialog.ShowDialog())
            {
                try
                {
                    var reportInfoList = new List<TroubleshootingReportInfo>();
                    // Only data rows whose item is a TroubleshootingReportInfo are kept. Other
                    // record kinds in the selection, such as group or summary rows, and rows bound
                    // to another item type are skipped silently.
                    foreach (Record record in e.Parameter)
                    {
                        if (record is DataRecord)
                        {
                            var reportInfo = (record as DataRecord).DataItem as TroubleshootingReportInfo;
                            if (reportInfo != null)
                            {
                                reportInfoList.Add(reportInfo);
                            }
                        }
                    }

                    // If filtering leaves nothing, the user is told so instead of an empty export
                    // being run.
                    if (reportInfoList.Count > 0)
                    {
                        this.Model.ExportReports(this.folderBrowserDialog.SelectedPath, reportInfoList);
                        // Deletion is offered only after the export call returns, and only the
                        // exported reports are removed.
                        if (AskForReportsDeletionDialog())
                        {
                            this.Model.DeleteReports(reportInfoList);
                        }
                        // When no reports remain, for example after all were exported and then
                        // deleted, the dialog closes itself.
                        if (this.Model.Reports.Count <= 0)
                        {
                            Close();
                        }
                    }
                    else
                    {
                        NoReportsHaveBeenSelectedForExportMessage();
                    }
                }
                catch (ReportExportException ex)
                {
                    ReportsExportErrorMessage(ex.InnerException.Message);
                }
            }
        }

        private void OnSendExecuted(object sender, ExecutedEventArgs<object> e)
        {
            try
            {
                // DeleteReports runs only if SendReports returned without throwing, so a failed
                // send keeps every report. The parameterless overload is used here, unlike
                // Export's list overload.
                this.Model.SendReports();
                this.Model.DeleteReports();
                ReportsSentSuccessfullyMessage();
            }
            catch (ReportSendException ex)
            {
                ReportsSentErrorMessage(ex.InnerException.Message);
            }
        }

        private void OnCloseExecuted(object sender, ExecutedEventArgs<object> e)
        {
            Close();
        }

        #endregion

        #region IDialogViewModel Members

        /// <summary>
        /// Always returns true; closing only raises Closed.
        /// </summary>
        public bool Close()
        {
            OnClosed();
            return true;
        }

        public event EventHandler Closed;

        private void OnClosed()
        {
            if (this.Closed != null)
            {
                this.Closed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Private Methods

        private ILocalizedData GetLocalizedData(string name)
        {
            // Every text in this class is looked up by key in this single resource set.
            return this.localizationProvider.GetLocalizedData("http://zallanex-electric.com/graphicaltoolbox/troubleshooting/workitemresources", name);
        }

        private void ReportsExportErrorMessage(string exceptionMessage)
        {
            // The template must be turned into a string with .Data.ToString() so String.Format can
            // put the exception message into its placeholder. Messages without parameters pass the
            // ILocalizedData itself.
            this.messageDialog.ShowDialog(
                String.Format(GetLocalizedData("NotifyAboutExportError").Data.ToString(), exceptionMessage),
                null,
                GetLocalizedData("DialogLabel").Data.ToString(),
                MessageDialogButton.OK,
                MessageDialogImage.None);
        }

        private bool AskForReportsDeletionDialog()
        {
            var result = this.messageDialog.ShowDialog(
                GetLocalizedData("AskForReportDeletion"),
                null,
                GetLocalizedData("DialogLabel"),
                MessageDialogButton.YesNo,
                MessageDialogImage.Question);
            // Any answer other than Yes, including dismissing the box, keeps the reports.
            return result == MessageDialogResult.Yes;
        }

        private void NoReportsHaveBeenSelectedForExportMessage()
        {
           this.messageDialog.ShowDialog(
                GetLocalizedData("NoReportsHaveBeenSelected"),
                null,
                GetLocalizedData("DialogLabel"),
                MessageDialogButton.OK,
                MessageDialogImage.Information);
        }

        private void ReportsSentErrorMessage(string exceptionMessage)
        {
            this.messageDialog.ShowDialog(
                String.Format(GetLocalizedData("NotifyAboutSendError").Data.ToString(), exceptionMessage),
                null,
                GetLocalizedData("DialogLabel").Data.ToString(),
                MessageDialogButton.OK,
                MessageDialogImage.None);
        }

        private void ReportsSentSuccessfullyMessage()
        {
            this.messageDialog.ShowDialog(
                GetLocalizedData("ReportSentSuccessfuly"),
                null,
                GetLocalizedData("DialogLabel"),
                MessageDialogButton.OK,
                MessageDialogImage.Information);
        }

        #endregion
    }
}
