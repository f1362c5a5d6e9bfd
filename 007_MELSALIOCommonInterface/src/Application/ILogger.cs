namespace MELSALIO.Common.Interface.Application
{
    /// <summary>
    /// Logging sink. Messages are format strings with their arguments passed separately.
    /// </summary>
    public interface ILogger
    {
        void Error(string message, params object[] arguments);

        void Warning(string message, params object[] arguments);

        void Debug(string message, params object[] arguments);

        void Information(string message, params object[] arguments);
    }
}
