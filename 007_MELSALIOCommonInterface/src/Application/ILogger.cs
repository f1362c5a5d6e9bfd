namespace MELSALIO.Common.Interface.Application
{
    /// <summary>
    /// Logging sink. Messages are format strings with their arguments passed separately.
    /// </summary>
    public interface ILogger
    {
        void Error(string message, params object[] arguments);

        /// <summary>
        /// As Error(message, arguments); with raiseEvent the message is also raised as a "UserLog" event.
        /// </summary>
        void Error(string message, bool raiseEvent, params object[] arguments);

        void Warning(string message, params object[] arguments);

        void Warning(string message, bool raiseEvent, params object[] arguments);

        void Debug(string message, params object[] arguments);

        void Information(string message, params object[] arguments);
    }
}
