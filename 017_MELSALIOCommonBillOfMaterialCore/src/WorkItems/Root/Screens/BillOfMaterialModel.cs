/*
 * An empty ModelView subclass used as the screen's model type.
 */
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens
{
    public class BillOfMaterialModel : ModelView
    {

    }
}
