namespace MELSALIO.PSxBuilder.Interface.Manager.Enum
{
    /// <summary>
    /// Lower values rank as more serious, from CRITICAL at zero up to LOW at four.
    /// </summary>
    public enum ErrorSeverityEnum
    {
        CRITICAL = 0,
        SEVERE = 1,
        BLOCKING = 2,
        MEDIUM = 3,
        LOW = 4,

        /// <summary>
        /// How the PSx Builder error table (ErrorManagement) reports each error, from the most to the
        /// least disruptive: it blocks the work, it prevents a solution, it is shown in a pop-up, it is
        /// given as information.
        /// </summary>
        ERROR_BLOCKING = 5,
        ERROR_AVERTING_SOLUTION = 6,
        ERROR_USER_POPUP = 7,
        ERROR_USER_INFO = 8
    }
}
