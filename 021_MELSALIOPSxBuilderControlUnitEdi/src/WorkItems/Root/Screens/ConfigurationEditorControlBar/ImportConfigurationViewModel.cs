/*
 * Runs the popup for importing a configuration file. The "..." command opens a file dialog limited
 * to .zef files, starting in the saved-applications directory, and stores the chosen path in
 * FileToImport. The Import and Cancel commands unhook the window-closed handler, close the window,
 * then raise OnConfirm or OnCancel. If the user closes the window directly, only OnCancel is
 * raised after unhooking. Handlers read the chosen path from FileToImport.
 */
namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    using System;
    using Microsoft.Win32;

    using MELSALIO.PSxBuilder.Utilities;

    using MELSALIO.Common.Utilities;

    /// <summary>
    /// Class containing the UI logic to import a configuration file.
    /// </summary>
    public class ImportConfigurationViewModel : LegacyViewModelBase
    {
        
        #region Delegates
        public delegate void CancelHandler(object sender, EventArgs e);

        public delegate void ConfirmHandler(object sender, EventArgs e);
        #endregion

        #region Events
        public event ConfirmHandler OnConfirm = null;

        public event CancelHandler OnCancel = null;
        #endregion

        #region Properties

        /// <summary>
        /// Command associated to "..." button
        /// </summary>
        public CommandViewModelBase SelectFileToImportCommand { get; set; }

        /// <summary>
        /// Command associated to Import button
        /// </summary>
        public CommandViewModelBase ConfirmCommand { get; set; }

        /// <summary>
        /// Command associated to Cancel button
        /// </summary>
        public CommandViewModelBase CancelCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of <see cref="ImportConfigurationViewModel"/> class
        /// </summary>
        public ImportConfigurationViewModel()
        {
            this.SelectFileToImportCommand = new CommandViewModelBase(
                "...",
                new GenericRelayCommand<object>(param => this.SelectFileToImport(), param => true));

            // Import is always enabled, so OnConfirm can be raised while FileToImport is still
            // null.
            this.ConfirmCommand = new CommandViewModelBase(
                "Import",
                new GenericRelayCommand<object>(param => this.Confirm(), param => true));

            this.CancelCommand = new CommandViewModelBase(
                "Cancel",
                new GenericRelayCommand<object>(param => this.Cancel(), param => true));

            // Starts with no file; it only changes when a file is picked in the dialog.
            this.FileToImport = null;
        }

        #endregion

        #region Public Methods
        public void OpenPopupWindow()
        {
            this.popupWindow = new ImportConfigurationView();
            this.popupWindow.DataContext = this;
            // The handler is attached before Show, unlike in the create dialog. Every call creates
            // a new window.
            this.popupWindow.OnWindowIsClosedByUser += this.UserCancel;
            this.popupWindow.Show();
        }

        /// <summary>
        /// Needs a prior OpenPopupWindow, since popupWindow is only assigned there.
        /// </summary>
        public void ClosePopupWindow()
        {
            this.popupWindow.OnWindowIsClosedByUser -= this.UserCancel;
            this.popupWindow.Close();
        }
        #endregion

        #region Properties

        public bool PreventWindowClosing { get; set; }

        #endregion

        #region Private Methods
        /// <summary>
        /// Cancel action of the Import Window
        /// </summary>
        private void Cancel()
        {
            // The window is closed before OnCancel is raised, so handlers run with no visible
            // popup.
            this.ClosePopupWindow();
            if(null != this.OnCancel)
            {
                this.OnCancel(this, null);
            }
        }

        /// <summary>
        /// Allows to cancel when user clicks on the cross button
        /// </summary>
        /// <param name="sender">The <see cref="ImportConfigurationView"/> being closed.</param>
        /// <param name="e">null</param>
        private void UserCancel(object sender, EventArgs e)
        {
            // Unhooks the handler but does not call Close on the window.
            this.popupWindow.OnWindowIsClosedByUser -= this.UserCancel;
            if (null != this.OnCancel)
            {
                this.OnCancel(this, null);
            }
        }

        /// <summary>
        /// Confirm action of the Import Window
        /// </summary>
        private void Confirm()
        {
            // FileToImport keeps its value after closing, so OnConfirm handlers can read it.
            this.ClosePopupWindow();
            if (null != this.OnConfirm)
            {
                this.OnConfirm(this, null);
            }
        }

        /// <summary>
        /// Set the FileToImport path from the result of the OpenFileDialog
        /// </summary>
        private void SelectFileToImport()
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();

                // Set initial directory. 
                openFileDialog.InitialDirectory = ApplicationContext.Environment.SavedApplicationsDirectoryPath;
                openFileDialog.Filter = "zef files (*.zef)|*.zef";
                openFileDialog.FilterIndex = 0;

                // ShowDialog returns a nullable bool. If it has no value, Value throws and the
                // catch below logs the error. A cancelled dialog returns false and leaves
                // FileToImport unchanged.
                if (openFileDialog.ShowDialog().Value)
                {

                    this.FileToImport = openFileDialog.FileName;

                }
            }
            catch
            {
                // Any failure while building or showing the dialog is logged here. The exception
                // is not rethrown, so FileToImport keeps its previous value.
                ApplicationContext.Logger.Error(
                    "ImportConfigurationViewModel::SelectFileToImport : Error selecting file to import");
            }
        }
        #endregion

        #region Private Variables

        private ImportConfigurationView popupWindow;

        #endregion

        public string FileToImport
        {
            get
            {
                return this._FileToImport;
            }
            set
            {
                this._FileToImport = value;
                // Raising the change lets the bound path field show the newly selected file.
                this.OnPropertyChanged("FileToImport");
            }
        }

        #region Private Fields

        private string _FileToImport;

        #endregion
    }
}
