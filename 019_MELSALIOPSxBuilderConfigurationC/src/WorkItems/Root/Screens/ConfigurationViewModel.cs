/*
 * Navigation view model that the root controller resolves under the name "ConfigurationViewModel".
 * Its constructor wraps itself in an ALVATROConfigurationViewModel, which registers this instance
 * with the navigation service for both configuration screens.
 */
using MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens
{
    public class ConfigurationViewModel : NavigationViewModel<ConfigurationModel>
    {
       // View model instance
       private ALVATROConfigurationViewModel _ConfigurationViewModel;

       /// <summary>
       /// The child subscribes to the static builder's ConfigurationChanged event, which keeps it
       /// reachable beyond this field.
       /// </summary>
       public ConfigurationViewModel(SingleScreenController controller, ConfigurationModel modelView, WorkItem workItem)
            : base(controller, modelView, workItem)
        {
            // Instanciation of the view model
            _ConfigurationViewModel = new ViewModel.ALVATROConfigurationViewModel(this);
        }
    }
}
