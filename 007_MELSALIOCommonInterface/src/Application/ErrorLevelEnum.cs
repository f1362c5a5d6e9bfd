namespace MELSALIO.Common.Interface.Application
{
    /// <summary>
    /// Severity ordered from most to least severe, so a lower value means a more serious issue.
    /// </summary>
    public enum ErrorLevelEnum
    {
        ERROR = 0,

        WARNING = 1,

        INFO = 2,

        NOTIFICATION = 3
    }
}
