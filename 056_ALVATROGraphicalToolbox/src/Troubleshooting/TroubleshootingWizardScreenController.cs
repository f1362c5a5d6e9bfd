/*
 * Shows the error message box when the controller starts and opens the troubleshooting wizard if
 * the user chooses to send a report. Start calls ShowDialog directly when the current thread has
 * access to the UI dispatcher, and otherwise hands it to the dispatcher. ShowDialog reads the
 * dialog's Result as soon as Show returns. ErrorMessageDialogViewModel starts with Result set to
 * Discard, so the wizard opens only if the Send command ran before that read. Dispose does
 * nothing.
 */
using System;
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.GraphicalToolbox.Controls.ErrorMessageBox;
using ALVATRO.GraphicalToolbox.Resources;
using ALVATRO.GraphicalToolbox.Troubleshooting.Screens;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    /// <summary>
    /// Troubleshooting wizard screen controller.
    /// </summary>
    public class TroubleshootingWizardScreenController : ScreenController, ITroubleshootingWizardScreenController
    {
        #region Constructor

        /// <summary>
        /// First constructor with parameters.
        /// </summary>
        /// <param name="workItem">The parent work item.</param>
        public TroubleshootingWizardScreenController(WorkItem workItem)
            : base(workItem)
        { }

        #endregion

        #region Protected methods

        /// <summary>
        /// Starts the work item or the submodule.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // The dialogs must be created on the UI thread, and the exception handler may be
            // running on any thread.
            if (UIDispatcher.Current.CheckAccess())
            {
                ShowDialog();
            }
            else
            {
                UIDispatcher.Current.Invoke(new Action(ShowDialog));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        private void ShowDialog()
        {
            IDialogManager dialogManager = WorkItem.GetInstance<IDialogManager>();
            // The view model is resolved from the work item, so it receives that work item's
            // registrations.
            IErrorMessageDialogViewModel dialog = WorkItem.With(this).GetInstance<IErrorMessageDialogViewModel>();
            dialog.Header = TroubleshootingWizardResources.ErrorMessageBoxHeader;
            dialog.Message = TroubleshootingWizardResources.ErrorMessageBoxMessage;
            // Only these two flags are set, so RestartVisible is false and the Restart command has
            // no visible button.
            dialog.Buttons = ErrorMessageBoxButtons.DiscardButton | ErrorMessageBoxButtons.SendButton;
            dialogManager.Show(dialog, false);
            // Discard, a Close call or any other result leaves the wizard unopened.
            if (dialog.Result == ErrorMessageBoxResult.Send)
            {
                ITroubleshootingWizardViewModel viewModel = WorkItem.With(this).GetInstance<ITroubleshootingWizardViewModel>();
                dialogManager.Show(viewModel, false);
            }
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Disposes the controller.
        /// </summary>
        /// <param name="disposing">True to dispose the object.</param>
        protected override void Dispose(bool disposing)
        { }

        #endregion
    }
}
