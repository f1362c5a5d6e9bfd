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
        LOW = 4
    }
}
