namespace ALVATRO.ToolPattern.Logging.Performance
{
    /// <summary>
    /// Defines in which point in the method invocation to log performance information.
    /// </summary>
    public enum LoggingPoint
    {
        /// <summary>
        /// The performance information will be logged when method is entered.
        /// </summary>
        Enter,
        /// <summary>
        /// The performance information will be logged before any calls.
        /// </summary>
        BeforeCall,
        /// <summary>
        /// The performance information will be logged after any calls.
        /// </summary>
        AfterCall,
        /// <summary>
        /// The performance information will be logged before any new commands.
        /// </summary>
        BeforeNew,
        /// <summary>
        /// The performance information will be logged after any new commands.
        /// </summary>
        AfterNew,
        /// <summary>
        /// The performance information will be logged when method is exited.
        /// </summary>
        Exit,
    }
}
