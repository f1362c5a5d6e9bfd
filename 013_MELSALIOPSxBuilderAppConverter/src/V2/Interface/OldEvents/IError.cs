/*
 * One error record: identifier, category, message and severity, with Location typed as object so
 * any value fits.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public interface IError
    {
        ErrorEnum Id { get; set; }
        ErrorLevelEnum Category { get; set; }
        string Message { get; set; }
        object Location { get; set; }
        ErrorSeverityEnum Severity { get; set; }
    }
}
