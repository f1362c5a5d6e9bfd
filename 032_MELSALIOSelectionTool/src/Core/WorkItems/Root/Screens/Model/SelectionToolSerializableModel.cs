/*
 * Serializable data model for the selection tool, with no members beyond DataModelBase.
 */
using MELSALIO.Common.Utilities;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.Model
{
    public class SelectionToolSerializableModel : DataModelBase
    {
        #region
        #endregion
    }
}
