/*
 * Collects bus validation output: a pass flag, a device count, and messages that grow only through
 * AddError, since Messages has no setter.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.Interface.Plant.Validation
{
    public interface IBusValidationError
    {
        bool Result { get; set; }

        int DeviceCount { get; set; }

        string Messages { get; }

        void AddError(string error);
    }
}
