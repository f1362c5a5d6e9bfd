using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.Resources;
using ALVATRO.ToolPattern.Modularity;

namespace MELSALIO.PSxBuilder.PlantEdition.Core
{
    /// <summary>
    /// Implements the functionality to load this module into the core application.
    /// </summary>
    public class PlantEditionModule : Module
    { 
        /// <summary>
        /// Initializes a new instance of the PlantEditionModule class.
        /// </summary>
        /// <param name="context">The module context.</param>
        public PlantEditionModule(ModuleContext context) : base(context)
        {
        }
    }
}
