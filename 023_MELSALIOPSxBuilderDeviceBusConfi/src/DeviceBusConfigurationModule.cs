/*
 * Declares the module type for the device bus configuration tool; it only hands its ModuleContext
 * to the base Module.
 */
using Prism.Regions;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Presentation.Shell;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core
{
    public class DeviceBusConfigurationModule : Module
    {
        public DeviceBusConfigurationModule(ModuleContext context)
            : base(context)
        {
        }
    }
}
