/*
 * Module entry point for the auto-configuration tool; its constructor only passes the module
 * context to the framework's Module base class.
 */
using System.Windows.Controls;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core
{
    /// <summary>
    /// Modularity Root Module
    /// </summary>
    public class AutoConfigurationModule : Module
    {
       public AutoConfigurationModule(ModuleContext context) : base(context)
       {
          
       }
    }
}
