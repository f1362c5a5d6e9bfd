/*
 * Runs the popup for creating a new configuration. OpenPopupWindow loads the CPU list, shows the
 * window with this object as its data context, and wires two handlers: CPU selection changes and
 * the user closing the window. OK and Cancel first unhook those handlers and close the window,
 * then raise OnConfirm or OnCancel. Closing the window directly unhooks the handlers and raises
 * OnCancel without calling Close. SelectedCPU forwards to CpuViewModel.SelectedCpu and is
 * re-announced whenever the selection changes.
 */
namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    using System;

    using MELSALIO.PSxBuilder.Utilities;

    using MELSALIO.Common.Utilities;

    /// <summary>
    /// Class used to create a new Configuration file on Hw Configurator Desktop tool.
    /// </summary>
    public class CreateConfigurationViewModel : LegacyViewModelBase
    {
        #region Delegates
        public delegate void CancelHandler(object sender, EventArgs e);

        public delegate void ConfirmHandler(object sender, EventArgs e);

        #endregion

        #region Events
        public event ConfirmHandler OnConfirm = null;

        public event CancelHandler OnCancel = null;
        #endregion
        #region Fields
        private CreateConfigurationView popupWindow;
        #endregion

        #region Constructors
        public CreateConfigurationViewModel()
        {
            this.CpuViewModel = new CPUSelectionViewModel();

            // Both commands can always execute; no CPU selection is required before OK.
            this.ConfirmCommand = new CommandViewModelBase("OK", new GenericRelayCommand<object>(param => this.Confirm(), param => true));
            this.CancelCommand = new CommandViewModelBase("Cancel", new GenericRelayCommand<object>(param => this.Cancel(), param => true));
        }
        #endregion
        public void OpenPopupWindow()
        {

            // Loading runs before OnCpuSelected is subscribed, so the automatic last-row selection
            // raises no SelectedCPU notification here. The binding reads the current value once
            // DataContext is set.
            this.CpuViewModel.LoadDataModel(null);
            this.popupWindow = new CreateConfigurationView();
            this.popupWindow.DataContext = this;
            this.popupWindow.Show();
            // Each call adds another pair of handlers, so every open must be matched by exactly
            // one of Close_Popup_Window or UserCancel.
            this.CpuViewModel.OnCpuSelected += this.UpdateCpuSelected;
            this.popupWindow.OnWindowIsClosedByUser += this.UserCancel;
        }

        /// <summary>
        /// Needs a prior OpenPopupWindow, since popupWindow is only assigned there.
        /// </summary>
        public void Close_Popup_Window()
        {
            this.CpuViewModel.OnCpuSelected -= this.UpdateCpuSelected;
            this.popupWindow.OnWindowIsClosedByUser -= this.UserCancel;
            this.popupWindow.Close();
        }

        /// <summary>
        /// method to notify that the selected CPU has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateCpuSelected(object sender, EventArgs e)
        {
            // The name matches the SelectedCPU property, which reads through to
            // CpuViewModel.SelectedCpu.
            this.OnPropertyChanged("SelectedCPU");
        }


        #region Properties

        public bool PreventWindowClosing { get; set; }

        #endregion

        #region Private Methods
        private void Confirm()
        {
            // The window is closed before OnConfirm, but SelectedCPU remains readable by handlers.
            this.Close_Popup_Window();
            if (null != this.OnConfirm)
            {
                this.OnConfirm(this, null);
            }
        }

        private void Cancel()
        {
            this.Close_Popup_Window();
            if (null != this.OnCancel)
            {
                this.OnCancel(this, null);
            }
        }

        /// <summary>
        /// Allows to cancel when user clicks on the cross button
        /// </summary>
        /// <param name="sender">The <see cref="CreateConfigurationView"/> being closed.</param>
        /// <param name="e">null</param>
        private void UserCancel(object sender, EventArgs e)
        {
            // Mirrors Close_Popup_Window but skips Close on the window.
            this.CpuViewModel.OnCpuSelected -= this.UpdateCpuSelected;
            popupWindow.OnWindowIsClosedByUser -= this.UserCancel;
            if (null != this.OnCancel)
            {
                this.OnCancel(this, null);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Cpu selection view model.
        /// </summary>
        public CPUSelectionViewModel CpuViewModel { get; set; }

        public CPUSelectionRowViewModel SelectedCPU
        {
            get
            {
                return this.CpuViewModel.SelectedCpu;
            }
        }

        /// <summary>
        /// Command triggered when clicking on OK button
        /// </summary>
        public CommandViewModelBase ConfirmCommand { get; private set; }

        /// <summary>
        /// Command triggered when clicking on CANCEL button
        /// </summary>
        public CommandViewModelBase CancelCommand { get; private set; }

        #endregion
    }
}
