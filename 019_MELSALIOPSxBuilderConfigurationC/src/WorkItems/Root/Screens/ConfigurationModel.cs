/*
 * Empty model type for ConfigurationViewModel; it adds nothing to ModelView.
 */
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens
{
    public class ConfigurationModel : ModelView
    {  
        public ConfigurationModel()
        {
        }
    }
}
