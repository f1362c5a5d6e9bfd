/*
 * Settings model over an empty settings object that overrides only the default file name; any
 * loading or saving is inherited from ModelBase.
 */
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.Data
{
    public class PSxBuilderSettingsModel : ModelBase<PSxBuilderSettingsSerializableModel>
    {
        private const string DEFAULT_FILE = "PSxBuilder_settings.xml";
        private const string EVENT_PUBLISHER_NAME = "PSxBuilder_settings_model";

        public override string DefaultFileName
        {
            get { return DEFAULT_FILE; }
        }
    }
}
