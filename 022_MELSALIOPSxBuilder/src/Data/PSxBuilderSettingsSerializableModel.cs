/*
 * Settings data type with no members beyond those of DataModelBase.
 */
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.Data
{
    public class PSxBuilderSettingsSerializableModel : DataModelBase
    {
    }
}
