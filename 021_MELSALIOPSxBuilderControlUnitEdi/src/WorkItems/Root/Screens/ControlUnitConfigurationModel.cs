using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Empty model view of the control-unit screen; the editor's state lives in the configuration editor model.
    /// </summary>
    public class ControlUnitConfigurationModel : ModelView
    {
        public ControlUnitConfigurationModel()
        {
        }
    }
}
