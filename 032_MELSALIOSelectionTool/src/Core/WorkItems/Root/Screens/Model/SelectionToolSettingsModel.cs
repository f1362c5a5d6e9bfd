/*
 * Settings model that ties SelectionToolSettingsSerializableModel to ModelBase and names its
 * default file by overriding DefaultFileName with a constant.
 */
using MELSALIO.Common.Utilities;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// Data model representing SelectionTool Settings
    /// </summary>
    public class SelectionToolSettingsModel : ModelBase<SelectionToolSettingsSerializableModel>
    {
        private const string DEFAULT_FILE = "SelectionTool_settings.xml";
        public override string DefaultFileName => DEFAULT_FILE;
    }
}
