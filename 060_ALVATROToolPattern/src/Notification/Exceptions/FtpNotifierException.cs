/*
 * Notification exception raised when an FTP upload cannot read its content or the transfer does
 * not complete.
 */
using System;

namespace ALVATRO.ToolPattern.Notification.Exceptions
{
  public class FtpNotifierException : NotificationException
  {
    public FtpNotifierException(string message) : base(message)
    {
    }

    public FtpNotifierException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }
}
