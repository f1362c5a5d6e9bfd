/*
 * Base serializable exception for the notification library; the protected constructor rebuilds an
 * instance from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Notification.Exceptions
{
  /// <summary>
  ///  A base exception for notification library implementation.
  /// </summary>
  [Serializable]
  public class NotificationException : Exception
  {
    public NotificationException() {}
    public NotificationException(string messsage) : base(messsage) {}
    public NotificationException(string message, Exception innerException) : base(message, innerException) {}

    protected NotificationException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
