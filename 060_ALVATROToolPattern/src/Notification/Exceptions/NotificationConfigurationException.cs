using System;

namespace ALVATRO.ToolPattern.Notification.Exceptions
{
  /// <summary>
  ///  A configuration exception for notification library
  /// </summary>
  /// <remarks>
  ///   This exception concerns all notification configration exceptions like missed info in configuration files.
  /// </remarks>
  public class NotificationConfigurationException : NotificationException
  {
    /// <summary>
    /// Raised, for example, when stored notification parameters are missing.
    /// </summary>
    public NotificationConfigurationException(string message): base(message)
    {
    }

    public NotificationConfigurationException(string message, Exception ex): base(message, ex)
    {
    }
  }
}
