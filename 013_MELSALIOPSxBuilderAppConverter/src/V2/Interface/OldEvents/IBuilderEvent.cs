/*
 * Describes one builder event by type, level, publisher, location and text, and lets its holder
 * log or raise it; IsEventValid is read-only.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
  public interface IBuilderEvent
  {
    ErrorEnum Type{ get;}
    string Translation{ get;}
    ErrorLevelEnum ErrorLevel{ get;}
    string Publisher{ get;}
    string Location{ get;}
    bool IsEventValid { get; }
    string CustomMessage { get; }
    void LogEvent();
    void Raise();
  }
}
