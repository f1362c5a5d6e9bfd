/*
 * Builder event carrying error type, level, translated text, publisher and location, with a
 * validity flag and calls to log and raise it.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Interface.Event;

namespace MELSALIO.PSxBuilder.Interface.External
{
    public interface IBuilderEvent
    {
        ErrorEnum Type { get; }
        string Translation { get; }
        ErrorLevelEnum ErrorLevel { get; }
        string Publisher { get; }
        string Location { get; }
        bool IsEventValid { get; }

        /// <summary>
        /// Gets any message to print for inspecting purpose
        /// </summary>
        string CustomMessage { get; }

        void LogEvent();

        void Raise();
    }
}
