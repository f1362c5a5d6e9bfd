using MELSALIO.Common.Utilities;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// SelectionTool Settings
    /// </summary>
    public class SelectionToolSettingsSerializableModel : DataModelBase
    {
        #region Public Properties

        #endregion
    }
}
