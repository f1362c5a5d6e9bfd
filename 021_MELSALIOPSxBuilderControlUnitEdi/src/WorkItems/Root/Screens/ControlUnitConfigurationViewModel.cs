using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.Interface.ToBeRemoved;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Screen view model of the control-unit edition, the screen the plant view navigates to.
    /// </summary>
    /// <remarks>
    /// The screen creates the configuration editor's model and its view model (control bar and grid); its view,
    /// the ConfigurationEditorView, is given by the work item's configuration.
    /// </remarks>
    public class ControlUnitConfigurationViewModel : DefaultViewModel<ControlUnitConfigurationModel>
    {
        private ConfigurationEditorModel _configurationEditorModel;
        private ConfigurationEditorViewModel _configurationEditorViewModel;

        public ControlUnitConfigurationViewModel(SingleScreenController controller, ControlUnitConfigurationModel modelView)
            : base(controller, modelView)
        {
            // The editor model answers the builder's New, Load, Save and Update actions from here on.
            _configurationEditorModel = new ConfigurationEditorModel(Constants.ControlUnitEdition_EVENT_MANAGER_NAME);
            _configurationEditorModel.Init(string.Empty);

            // Init creates the control bar and grid view models, which LoadDataModel then fills from the editor model.
            _configurationEditorViewModel = new ConfigurationEditorViewModel(new CustomEventManager());
            _configurationEditorViewModel.Init();
            _configurationEditorViewModel.LoadDataModel(_configurationEditorModel);
        }

        public ConfigurationEditorViewModel ConfigurationEditorViewModelInstance
        {
            get { return _configurationEditorViewModel; }
        }
    }
}
