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

        NOTIFICATION = 3,

        /// <summary>
        /// The names the PSx Builder error table (ErrorManagement) and event subscribers use for
        /// the same levels: a critical error is an ERROR, a warning a WARNING, a debug message a
        /// NOTIFICATION (logged at debug level).
        /// </summary>
        ERROR_CRITICAL = ERROR,

        ERROR_WARNING = WARNING,

        ERROR_DEBUG = NOTIFICATION,

        /// <summary>
        /// No error at all: less severe than every other level.
        /// </summary>
        NO_ERROR = 4
    }
}
