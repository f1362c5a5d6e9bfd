namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application
{
/// <summary>
/// Logging contract in which each message takes params arguments, so callers pass the values
/// alongside a message pattern.
/// </summary>
public interface ILogger
{
    /// <summary>
    /// Logs an error message
    /// </summary>
    /// <param name="message"> The message </param>
    /// <param name="arguments"> the arguments </param>
    void Error(string message, params object[] arguments);

    /// <summary>
    /// Logs an error message; with raiseEvent it is also raised as a "UserLog" event
    /// </summary>
    void Error(string message, bool raiseEvent, params object[] arguments);

    /// <summary>
    /// Logs a warning message 
    /// </summary>
    /// <param name="message"> The message </param>
    /// <param name="arguments"> the arguments </param>
    void Warning(string message, params object[] arguments);

    /// <summary>
    /// Logs a warning message; with raiseEvent it is also raised as a "UserLog" event
    /// </summary>
    void Warning(string message, bool raiseEvent, params object[] arguments);

    /// <summary>
    /// Logs a debug message 
    /// </summary>
    /// <param name="message"> The message </param>
    /// <param name="arguments"> the arguments </param>
    void Debug(string message, params object[] arguments);

    /// <summary>
    /// Logs a info message 
    /// </summary>
    /// <param name="message"> The message </param>
    /// <param name="arguments"> the arguments </param>
    void Information(string message, params object[] arguments);
}
}
