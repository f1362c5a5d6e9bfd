/*
 * Declares the configuration tool's module, which adds no behaviour to the framework Module base
 * and only hands its ModuleContext to the base constructor.
 */
using MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root;
using MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.Resources;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.PSxBuilder.Utilities.Services;

namespace MELSALIO.PSxBuilder.Configuration.Core
{
    public class ConfigurationModule : Module
    {
        public ConfigurationModule(ModuleContext context)
            : base(context)
        {
        }
    }
}
