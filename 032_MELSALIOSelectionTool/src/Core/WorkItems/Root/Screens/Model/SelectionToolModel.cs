/*
 * Screen model for the selection tool view, holding a default file name constant and no public
 * properties.
 */
using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.Model
{
    public class SelectionToolModel : ModelView
    {
        private const string DEFAULT_FILE = "SelectionTool.xml";
        #region Some Public Properties
        #endregion
    }

}
