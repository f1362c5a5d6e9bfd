/*
 * SMTP notifier that sends to the address in each message's smtp_address header; it takes only
 * messages with both address and topic headers, a string body and a matching category.
 */
using System.Net.Mail;

namespace ALVATRO.ToolPattern.Notification.Notifiers
{
  public class SmtpNotifier : SmtpNotifierBase
  {
    #region Overrides of SmtpNotifierBase

    protected override string GetToAddress(Message message)
    {
      return message.Header["smtp_address"].ToString();
    }

    protected override bool Match(Message message)
    {
      Requires.NotNull(message, "message");

      if (!message.Header.ContainsKey("smtp_address") ||!message.Header.ContainsKey("smtp_topic") || !(message.Body is string))
      {
        return false;
      }

      return IsNameCorrespoding(message);
    }

    #endregion
  }
}
