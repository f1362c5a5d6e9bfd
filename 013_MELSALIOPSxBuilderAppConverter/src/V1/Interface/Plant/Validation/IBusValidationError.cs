/*
 * Bus check outcome: result flag, device count, read-only message text, and AddError taking one
 * error string.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Validation
{
    public interface IBusValidationError
    {
        bool Result { get; set; }
        int DeviceCount { get; set; }
        string Messages { get; }

        void AddError(string error);
    }
}
