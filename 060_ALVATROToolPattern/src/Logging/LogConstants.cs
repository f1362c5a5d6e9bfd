namespace ALVATRO.ToolPattern.Logging
{
    /// <summary>
    /// Constants shared by the code that logs through <see cref="Logger"/>.
    /// </summary>
    public static class LogConstants
    {
        /// <summary>
        /// Name of the log source used by the framework parts. A logging configuration that does
        /// not define it gives it the default settings.
        /// </summary>
        public const string LogSource = "ALVATRO.ToolPattern";
    }
}
