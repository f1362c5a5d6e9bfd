/*
 * Signals invalid notifier settings found during notifier initialization.
 */
namespace ALVATRO.ToolPattern.Notification.Exceptions
{
  public class NotifierInitializationException : NotificationException
  {
    public NotifierInitializationException(string message)
      : base(message)
    {
    }
  }
}
