using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// An entry of the error table (ErrorManagement.ERROR_LIST) or an error a function reports: its
    /// code, level, message, the function it belongs to and how it is reported.
    /// </summary>
    public class Error : IError
    {
        public Error(ErrorEnum id, ErrorLevelEnum category, string message, object location, ErrorSeverityEnum severity)
        {
            Id = id;
            Category = category;
            Message = message;
            Location = location;
            Severity = severity;
        }

        public ErrorEnum Id { get; set; }

        public ErrorLevelEnum Category { get; set; }

        public string Message { get; set; }

        public object Location { get; set; }

        public ErrorSeverityEnum Severity { get; set; }
    }
}
