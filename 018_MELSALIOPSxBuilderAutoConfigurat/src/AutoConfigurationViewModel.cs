/*
 * Wraps an automatic-configuration model for a single-screen controller and exposes one
 * MainViewModel built from it. The constructor passes the controller and model to the base view
 * model and keeps its own typed reference to the model. It then builds the MainViewModel from the
 * model's control-unit data and its DuplicateArea. The property returns that same instance from
 * then on.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Commands;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens
{
    public class AutoConfigurationViewModel : ViewModelBase<AutomaticConfigurationSetupDataModel, ControlUnitConfigurationModel, SingleScreenController>
    {
        private MainViewModel _AutomaticConfigurationViewModel;

        private readonly AutomaticConfigurationModel _model;

        /// <summary>
        /// Initialisation du ViewModel
        /// </summary>
        /// <param name="screenController">Le controller de l'ecran</param>
        /// <param name="modelView">Le model de l'ecran</param>
        public AutoConfigurationViewModel(SingleScreenController screenController, AutomaticConfigurationModel modelView)
            : base(screenController, modelView)
        {
            _model = modelView;

            // The explicit cast reads Data through the IModel<ControlUnitConfigurationModel>
            // interface, so the control-unit configuration is what reaches MainViewModel.
            _AutomaticConfigurationViewModel =  new MainViewModel(((IModel<ControlUnitConfigurationModel>)_model).Data, _model.DuplicateArea);
        }

        public MainViewModel AutomaticConfigurationViewModelInstance
        {
            get { return _AutomaticConfigurationViewModel; }
        }

    }
}
