/*
 * Module type for this tool; it passes its context straight to the Module base class.
 */
namespace MELSALIO.PSxBuilder.DatabaseManagement.Core
{
    using ALVATRO.ToolPattern.Modularity;

    public class DatabaseManagementModule : Module
    {
        public DatabaseManagementModule(ModuleContext context) : base(context) { }
    }
}
