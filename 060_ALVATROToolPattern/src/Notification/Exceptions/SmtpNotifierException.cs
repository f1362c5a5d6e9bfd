/*
 * Notification exception that wraps SMTP send failures, keeping the SmtpException as inner
 * exception.
 */
using System;

namespace ALVATRO.ToolPattern.Notification.Exceptions
{
  public class SmtpNotifierException : NotificationException
  {
    public SmtpNotifierException(string messsage)
      : base(messsage)
    {
    }

    public SmtpNotifierException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }
}
