/*
 * Model for the device bus configuration screen; it declares nothing beyond what ModelView
 * provides.
 */
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens
{
    public class DeviceBusConfigurationModel : ModelView
    {
        public DeviceBusConfigurationModel()
        {
        }

    }
}
