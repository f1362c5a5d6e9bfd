/*
 * Defines a module whose constructor only hands its context to the Module base.
 */
using ALVATRO.ToolPattern.Modularity;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core
{
    public class ControlUnitEditionModule : Module
    {
        public ControlUnitEditionModule(ModuleContext context) : base(context) { }

    }
}
