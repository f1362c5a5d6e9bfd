/*
 * Coordinates the configuration editor screen. It owns a control bar view model and a grid view
 * model, wires their events to each other and to its own handlers, and relays data between them
 * and the ConfigurationEditorModel. Init creates the two children and subscribes to the
 * ModelUpdated notification the model raises, so it must run before LoadDataModel or any member
 * that touches the children. LoadDataModel remembers the model and pushes its grid part to the
 * grid, and SaveDataModel pulls the grid edits back into it. A save from the control bar first
 * copies the grid into the model and then writes it to the current control unit's accessory
 * edition file.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using MELSALIO.Common.Interface.EventArgs;

using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.ToBeRemoved;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar;
using MELSALIO.Common.Interface.Helper;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// What to display
    /// </summary>
    public enum ConfigurationEditorUIList { NO_UI_VISIBLE, EDITION_UI_VISIBLE };

    /// <summary>
    /// This interface list all components of the Configuration Editor
    /// </summary>
    public interface IConfigurationEditorProperties
    {
        System.Windows.Visibility ComponentIsVisible { get; set; }
        ConfigurationEditorUIList VisibleUI { get; set; }
    }

    public class ConfigurationEditorViewModel : LegacyViewModelBase, IConfigurationEditorProperties
    {
        private ConfigurationEditorUIList _visibleUI;
        /// <summary>
        /// Set by LoadDataModel or SaveDataModel. Until then ModelUpdated notifications are
        /// ignored, and GenerateAccessories needs it to be set.
        /// </summary>
        private ConfigurationEditorModel _model;
        private ConfigurationBuilder.ConfigurationBuilder _confBuilder;
        private GlobalData _globalData = GlobalData.GetInstance();
        private IEnvironment _environment = MELSALIO.Common.Utilities.ApplicationContext.Environment;
        private IErrorManager _errorManagement = ErrorManagement.GetInstance();

        protected delegate MessageBoxResult ShowDialog(string s);

        #region public section

		public ConfigurationEditorViewModel(CustomEventManager eventManager)
        {
            _EventManager = eventManager;
			// Visibility starts as Visible, independent of VisibleUI.
			ComponentIsVisible = Visibility.Visible;
        }

        public bool Init()
        {
            _confBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;

            // Listens for the ModelUpdated notification that ConfigurationEditorModel raises after
            // New, Load and Update.
            EventEnabler update = new EventEnabler(
                new EventPattern(EventType.Notification, "ModelUpdated", OnControlUnitModelUpdated, Constants.ControlUnitEdition_MODULE_NAME));
            ApplicationContext.EventManager.Subscribe(update);

            // Both child view models share the event manager passed to the constructor.
            ConfigurationEditorControlBarViewModelProperty = new ConfigurationEditorControlBarViewModel(_EventManager);
            ConfigurationEditorGridViewModelProperty = new ConfigurationEditorGridViewModel(_EventManager);
            // A profile refresh from the grid updates the control bar's profile list. A selection
            // change in the control bar (wired below) updates the grid's current profile, so both
            // show the same profile.
            ConfigurationEditorGridViewModelProperty.OnSelectedAccessoryProfileRefresh += new ConfigurationEditorGridViewModel.TriggerSelectedAccessoryProfileRefreshHandler(OnSelectedAccessoryProfileRefresh);

            ConfigurationEditorControlBarViewModelProperty.OnTriggerSaveHandler += new ConfigurationEditorControlBarViewModel.TriggerSaveHandler(SaveConfiguration);
            ConfigurationEditorControlBarViewModelProperty.OnTriggerAccessoryConfigurationEditorListUpdate += new ConfigurationEditorControlBarViewModel.TriggerAccessoryConfigurationEditorListUpdateHandler(UpdateAccessoryConfigurationEditorList);
            ConfigurationEditorControlBarViewModelProperty.OnTriggerAccessoryGeneration += new ConfigurationEditorControlBarViewModel.TriggerAccessoryGenerationHandler(GenerateAccessories);
            ConfigurationEditorControlBarViewModelProperty.OnGridViewChanged += new ConfigurationEditorControlBarViewModel.TriggerGridViewChangeHandler(ChangeGridView);
            ConfigurationEditorControlBarViewModelProperty.OnAccessorySelectionChanged += new ConfigurationEditorControlBarViewModel.TriggerAccessorySelectionChangeHandler(OnAccessorySelectionChanged);

            // Pushes the builder's current accessory profile to the grid once, so the grid starts
            // with the active profile before any user selection.
            OnAccessorySelectionChanged(this, _confBuilder.AccessoryProfile);

            return true;
        }

        #region Event Trigger Section

        private void OnSelectedAccessoryProfileRefresh(object sender, IProfile profile)
        {
            ConfigurationEditorControlBarViewModelProperty.UpdateAccessoryProfileList(profile);
        }


        private void OnAccessorySelectionChanged(object sender, IProfile profile)
        {
            ConfigurationEditorGridViewModelProperty.UpdateCurrentAccessoryProfile(profile);
        }

        private void OnControlUnitModelUpdated(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            // Invoke runs the update synchronously on the application's dispatcher thread, where
            // the bound view models are changed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Notifications arriving before LoadDataModel has supplied a model are ignored.
                if (_model == null)
                    return;

                ConfigurationEditorGridViewModelProperty.LoadDataModel(_model.ConfigurationEditorGridModelProperty);
                ConfigurationEditorControlBarViewModelProperty.UpdateAccessoryProfile();
                ConfigurationEditorControlBarViewModelProperty.UpdateControlUnitName();
            });
        }
        #endregion

        public override void LoadDataModel(LegacyOldModelBase oldModel)
        {
            ConfigurationEditorModel data = oldModel as ConfigurationEditorModel;

            if (data != null)
            {
                // We store the model for future needs (promote, save, ...)
                _model = data;

                // We transfer the right part of the model to the View
                ConfigurationEditorControlBarViewModelProperty.LoadDataModel(oldModel);
                ConfigurationEditorGridViewModelProperty.LoadDataModel(_model.ConfigurationEditorGridModelProperty);
            }
            // Applied even when the argument is not a ConfigurationEditorModel: the grid is reset
            // to the location view and all bindings are refreshed.
            ConfigurationEditorGridViewModelProperty.IsLocationView = true;

            AllPropertiesChanged();
        }

        public override void SaveDataModel(ref LegacyOldModelBase oldModel)
        {
            ConfigurationEditorModel data = oldModel as ConfigurationEditorModel;

            if (data != null)
            {
                LegacyOldModelBase gridModel = data.ConfigurationEditorGridModelProperty;
                // The grid view model receives the grid model by ref and may replace it. The
                // result is cast back with 'as', so a replacement of another type leaves the
                // property null.
                ConfigurationEditorGridViewModelProperty.SaveDataModel(ref gridModel);
                data.ConfigurationEditorGridModelProperty = gridModel as ConfigurationEditorGridModel;
                // Afterwards the caller's reference and the stored model point to the same
                // instance.
                oldModel = _model = data;
            }
        }


        #region Accessories section

        /// <summary>
        /// Control the visualization mode (with one slider un read only mode or multi_slider and edition mode)
        /// </summary>
        public ConfigurationEditorUIList VisibleUI
        {
            get
            {
                return _visibleUI;
            }

            set
            {
                _visibleUI = value;
                // The setter raises a change notification for ComponentIsVisible, not for
                // VisibleUI.
                OnPropertyChanged("ComponentIsVisible");
            }
        }

        public bool IsUnityUsed
        {
            get
            {
                // Read from the builder options on every get, so it follows option changes. It
                // needs Init to have set _confBuilder first.
                return _confBuilder.GetOptions().IsUnityUsed;
            }
        }

        /// <summary>
        /// Controller of the control bar
        /// </summary>
        public ConfigurationEditorControlBarViewModel ConfigurationEditorControlBarViewModelProperty { get; set; }

        /// <summary>
        /// Controller of the datagrid
        /// </summary>
        public ConfigurationEditorGridViewModel ConfigurationEditorGridViewModelProperty { get; set; }

        public bool IsAccessoryCorrectlyInitialized
        {
            // False before Init, while the control bar does not exist yet; after that it is
            // whatever the control bar reports.
            get { return !(ConfigurationEditorControlBarViewModelProperty == null || ConfigurationEditorControlBarViewModelProperty.IsAccessoryCorrectlyInitialized == false); }
        }
        #endregion

        #region Save  Management
        /// <summary>
        /// Release the model on view when closing
        /// </summary>
        public void Exit()
        {
            ConfigurationEditorControlBarViewModelProperty.Exit();
        }

        /// <summary>
        /// Generate accessories files before saving the control unit
        /// </summary>
        public void GenerateAccessories(object sender, EventArgs e)
        {
            // The bool result of Save is discarded, so a failed write is only logged by the model.
            _model.Save(_confBuilder.CurrentControlUnitFileInfo.AccessoryEditionFile);
        }

        #endregion

        #region Manage Accessory DataBase

         /// <summary>
        /// Load the default accessories of the product to control unit
        /// </summary>
        public void LoadDefaultAccessories(string path)
        {
        }

        /// <summary>
        /// Restore default accessories by applying the product file
        /// </summary>
        public void RestoreAccessories()
        {
        }

        #endregion

        #endregion

        #region Event methods

        private void SaveConfiguration(object sender, EventArgs e)
        {
            // A local of the base type is needed because a ref argument must match the parameter
            // type LegacyOldModelBase exactly.
            LegacyOldModelBase model = _model;

            SaveDataModel(ref model);
            // Order matters: the grid edits are copied into the model first, so the file written
            // next contains them.
            GenerateAccessories(this, null);
        }

        private void UpdateAccessoryConfigurationEditorList(object sender, EventArgs e)
        {
        }


        private void ChangeGridView(object sender, bool isLocationView)
        {
            // The control bar's view switch toggles the grid between location view (true) and the
            // other view (false).
            ConfigurationEditorGridViewModelProperty.IsLocationView = isLocationView;
        }
        /// <summary>
        /// Cell headers are not configurable, this is only for the dev environment
        /// </summary>
        public string HeaderDisplayLabel
        {
            get { return "ConfigurationEditorViewModel"; }
        }

        Visibility IConfigurationEditorProperties.ComponentIsVisible
        {
            // The explicit interface property maps onto the inherited ComponentIsVisible for both
            // get and set.
            get { return base.ComponentIsVisible; }
            set { this.ComponentIsVisible = value; }
        }
		
		#endregion
    }
}
