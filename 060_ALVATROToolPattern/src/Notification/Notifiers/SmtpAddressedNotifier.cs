/*
 * SMTP notifier that sends every matching message to one recipient fixed at initialization and
 * checked against the e-mail pattern. It takes messages with an SMTP topic, a string body and a
 * matching category, ignoring any per-message address.
 */
using System.Collections.Specialized;
using System.Net.Mail;
using System.Text.RegularExpressions;
using ALVATRO.ToolPattern.Notification.Exceptions;

namespace ALVATRO.ToolPattern.Notification.Notifiers
{
  public class SmtpAddressedNotifier : SmtpNotifierBase
  {
    public const string RecipientParameterName = "recipient";

    private string recipientAddress;

    #region Overrides of SmtpNotifierBase

    public override void Initialize(string notifierName, NameValueCollection nameValueCollection)
    {
      // Base settings are checked first, so a bad sender or host is reported before a bad
      // recipient.
      base.Initialize(notifierName, nameValueCollection);

      recipientAddress = nameValueCollection[RecipientParameterName];

      if (string.IsNullOrEmpty(recipientAddress))
      {
        throw new NotifierInitializationException(Messages.WrongSmtpAddressedNotifierConfigurationRecipient);
      }

      var mailRegEx = new Regex(Messages.EmailFormatValidation);

      if (!mailRegEx.IsMatch(recipientAddress))
      {
        throw new NotifierInitializationException(Messages.WrongSmtpAddressedNotifierConfigurationRecipeintFormat);
      }
    }

    protected override string GetToAddress(Message message)
    {
      return recipientAddress;
    }

    protected override bool Match(Message message)
    {
      if (!message.Header.ContainsKey("smtp_topic") || !(message.Body is string))
      {
        return false;
      }

      return IsNameCorrespoding(message);
    }

    #endregion
  }
}
