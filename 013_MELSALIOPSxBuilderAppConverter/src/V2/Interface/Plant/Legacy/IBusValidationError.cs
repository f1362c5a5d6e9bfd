/*
 * Collects bus validation output: a result flag, a device count and text added through AddError,
 * which is read back only through the get-only Messages.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IBusValidationError
  {
    bool Result { get; set; }
    int DeviceCount { get; set; }
    string Messages { get; }

    void AddError(string error);
  }
}
