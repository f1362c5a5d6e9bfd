#region

using System;
using ALVATRO.GraphicalToolbox.Controls.ErrorMessageBox;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ViewModels;

#endregion

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    /// <summary>
    /// View model that supports the troubleshooting message dialog.
    /// </summary>
    public class ErrorMessageDialogViewModel : ViewModel, IErrorMessageDialogViewModel
    {
        #region Public Fields

        /// <summary>
        /// Command name to process the discard command.
        /// </summary>
        public const string DiscardCommandName = "Discard";

        /// <summary>
        /// Command name to process the sendreport command.
        /// </summary>
        public const string SendReportCommandName = "SendReport";

        /// <summary>
        /// Command name to process the restart command.
        /// </summary>
        public const string RestartCommandName = "Restart";

        #endregion

        #region Private fields

        private string _header;
        private string _message;
        private ErrorMessageBoxButtons _buttons;

        #endregion

        #region IErrorMessageDialogViewModel Members

        /// <summary>
        /// Gets the error message box result.
        /// </summary>
        /// <value>The error message box result.</value>
        public ErrorMessageBoxResult Result { get; private set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Gets or sets the buttons.
        /// </summary>
        /// <value>The buttons.</value>
        public ErrorMessageBoxButtons Buttons
        {
            get { return _buttons; }
            set
            {
                _buttons = value;
                OnPropertyChanged("Buttons");
                // The visibility properties are computed from Buttons and have no change events of
                // their own, so they are raised here.
                OnPropertyChanged("DiscardVisible");
                OnPropertyChanged("SendReportVisible");
                OnPropertyChanged("RestartVisible");
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets if the <see cref="ErrorMessageBoxButtons.DiscardButton"/> button is visible.
        /// </summary>
        public bool DiscardVisible
        {
            // Flag test: visible when the DiscardButton bit is set in Buttons, whatever other bits
            // are also set.
            get { return (((int)Buttons & (int)ErrorMessageBoxButtons.DiscardButton) > 0); }
        }

        /// <summary>
        /// Gets if the <see cref="ErrorMessageBoxButtons.SendButton"/> button is visible.
        /// </summary>
        public bool SendReportVisible
        {
            get { return (((int)Buttons & (int)ErrorMessageBoxButtons.SendButton) > 0); }
        }

        /// <summary>
        /// Gets if the <see cref="ErrorMessageBoxButtons.RestartButton"/> button is visible.
        /// </summary>
        public bool RestartVisible
        {
            get { return (((int)Buttons & (int)ErrorMessageBoxButtons.RestartButton) > 0); }
        }

        /// <summary>
        /// Event raised when the view model is closed.
        /// </summary>
        public event EventHandler Closed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorMessageDialogViewModel"/> class.
        /// </summary>
        /// <param name="controller">The view model controller.</param>
        public ErrorMessageDialogViewModel(IController controller)
            : base(controller)
        {
            // Initialize registers the three commands.
            Initialize();
            // Discard is the default, so a dialog closed without a command counts as discarded.
            Result = ErrorMessageBoxResult.Discard;
        }

        #endregion

        #region ViewModel implementation

        /// <summary>Initializes the component.</summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            Commands.Add(DiscardCommandName, CommandModelFactory.Create<object>(OnDiscardCommandExecuted));
            Commands.Add(SendReportCommandName, CommandModelFactory.Create<object>(OnSendReportCommandExecuted));
            Commands.Add(RestartCommandName, CommandModelFactory.Create<object>(OnRestartCommandExecuted));
        }

        #endregion

        #region Command management

        /// <summary>
        /// Processes the restart command execution.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void OnRestartCommandExecuted(object sender, ExecutedEventArgs<object> e)
        {
            // Each command sets Result before raising Closed, so handlers of Closed already see
            // the choice.
            Result = ErrorMessageBoxResult.Restart;
            OnClosed();
        }

        /// <summary>
        /// Processes the send report command execution.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void OnSendReportCommandExecuted(object sender, ExecutedEventArgs<object> e)
        {
            Result = ErrorMessageBoxResult.Send;
            OnClosed();
        }

        /// <summary>
        /// Processes the discard command execution.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event arguments.</param>
        private void OnDiscardCommandExecuted(object sender, ExecutedEventArgs<object> e)
        {
            Result = ErrorMessageBoxResult.Discard;
            OnClosed();
        }

        #endregion

        #region IDialogViewModel Members

        /// <summary>
        /// Closes the dialogview model.
        /// </summary>
        /// <returns>True if the view model has been closed.</returns>
        public bool Close()
        {
            // Leaves Result as it is. Closing from outside therefore reports the last command
            // chosen, or Discard if none was.
            OnClosed();
            return true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises the <see cref="Closed"/> event.
        /// </summary>
        private void OnClosed()
        {
            // Raises Closed only when there are subscribers.
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
