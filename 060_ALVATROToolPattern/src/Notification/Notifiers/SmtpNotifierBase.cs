/*
 * Shared SMTP delivery for notifiers: Initialize turns named settings into an SmtpClient, and
 * Process runs the subclass's Match, builds a MailMessage from the message's header entries and
 * body, and sends it. Subclasses supply only the recipient address and the match rule; category
 * matching is shared through IsNameCorrespoding.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using ALVATRO.ToolPattern.Notification.Exceptions;

namespace ALVATRO.ToolPattern.Notification.Notifiers
{
  public abstract class SmtpNotifierBase : INotifier
  {
    public const string SenderParameterName = "sender";
    public const string DomainParameterName = "domain";
    public const string UserParameterName = "username";
    public const string PasswordParameterName = "password";
    public const string PortParameterName = "port";
    public const string HostParameterName = "host";
    public const string SslEnabledName = "ssl";

    #region INotifier Members

    public virtual void Initialize(string notifierName, NameValueCollection nameValueCollection)
    {
      Requires.NotNull(nameValueCollection, "nameValueCollection");

      Name = notifierName;
      Sender = nameValueCollection[SenderParameterName];
      Domain = nameValueCollection[DomainParameterName];
      Username = nameValueCollection[UserParameterName];
      Password = nameValueCollection[PasswordParameterName];

      var host = nameValueCollection[HostParameterName];
      var port = nameValueCollection[PortParameterName];
      var enaableSsl = nameValueCollection[SslEnabledName];

      // Sender and host are the only required settings; domain, credentials, port and SSL are
      // optional.
      if (string.IsNullOrEmpty(Sender) || string.IsNullOrEmpty(host))
      {
        throw new NotifierInitializationException (Messages.WrongSmtpNotifierConfigurationRequired);
      }

      var mailRegEx = new Regex(Messages.EmailFormatValidation);

      if (!mailRegEx.IsMatch(Sender))
      {
        throw new NotifierInitializationException (Messages.WrongSmtpNotifierConfigurationSenderFormat);
      }

      // Without a port the client keeps its default port; a given port must parse as an int, e.g.
      // 2525 passes and 25a fails.
      if (string.IsNullOrEmpty(port))
      {
        Client = new SmtpClient (host);
      }
      else
      {
        int intPort;

        if (!int.TryParse (port, out intPort))
        {
          throw new NotifierInitializationException (Messages.WrongSmtpNotifierConfigurationPort);
        }

        Client = new SmtpClient (host, intPort);
      }

      // Credentials are set only when both username and password are present, and the domain is
      // used only in that case.
      if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
      {
        if (!string.IsNullOrEmpty(Domain))
        {
          Client.Credentials = new NetworkCredential (Username, Password, Domain);
        }
        else
        {
          Client.Credentials = new NetworkCredential (Username, Password);
        }
      }

      // SSL keeps the client's default unless set; the text must parse with bool.TryParse, which
      // accepts true or false in any letter case.
      if (!string.IsNullOrEmpty(enaableSsl))
      {
        bool boolssl;
        if (!bool.TryParse (enaableSsl, out boolssl))
        {
            throw new NotifierInitializationException(Messages.WrongSmtpSslFormat);
        }
        Client.EnableSsl = boolssl;
      }
    }

    protected string Sender { get; set; }

    protected string Domain { get; set; }

    protected string Username { get; set; }

    protected string Password { get; set; }

    protected SmtpClient Client { get; set; }

    protected string Name { get; set; }

    protected abstract string GetToAddress(Message message);

    protected virtual MailMessage CreateMailMessage(Message message)
    {
      // The subclass decides the recipient; a null body gives a null mail body, any other body is
      // converted with ToString.
      var mailMessage = new MailMessage(Sender, GetToAddress(message))
                          {
                            Subject = message.Header["smtp_topic"].ToString(),
                            Body = message.Body != null? message.Body.ToString() : null
                          };

      if (message.Header.ContainsKey("smtp_attachment"))
      {
        var attachments = message.Header["smtp_attachment"] as IEnumerable<BinaryContent>;

        // Attachment streams are used directly, so they must still be readable when Send runs.
        foreach (var content in attachments)
        {
          mailMessage.Attachments.Add(new Attachment(content.Stream, content.Name));
        }
      }

      // HTML is used only when the flag header exists and holds true.
      mailMessage.IsBodyHtml = message.Header.ContainsKey("smtp_htmlbody") && (bool)message.Header["smtp_htmlbody"];

      return mailMessage;
    }

    protected virtual void Send(MailMessage message)
    {
        try
        {
            Client.Send(message);
        }
        catch (SmtpException ex)
        {
            throw new SmtpNotifierException(Messages.SmtpMassegeSendingFailed, ex);
        }
    }

    public bool Process(Message message)
    {
      // Non-matching messages are skipped without error and without sending.
      if (!Match(message))
      {
        return false;
      }

      MailMessage mailMessage = CreateMailMessage(message);
      Send(mailMessage);

        return true;
    }

    protected abstract bool Match(Message message);

    #endregion

    protected bool IsNameCorrespoding(Message message)
    {
        string notifierName = null;

        if (message.Header.ContainsKey("smtp_notifier"))
        {
            notifierName = (string)message.Header["smtp_notifier"];
        }

        bool privateCategoryIsEmpty = string.IsNullOrEmpty(Name);
        bool explicitCategoryIsEmpty = string.IsNullOrEmpty(notifierName);

        // Empty categories only match each other: both empty gives true, one empty gives false,
        // e.g. category reports with a message that has no category gives false; otherwise names
        // compare exactly.
        if (privateCategoryIsEmpty | explicitCategoryIsEmpty)
        {
            return privateCategoryIsEmpty & explicitCategoryIsEmpty;
        }

        return Name == notifierName;
    }
  }
}
