/*
 * Holds one notifier's setup as plain data: notifier type, optional factory type, optional
 * category and a name-value parameter set. The static helpers fill the parameter set with the keys
 * the matching notifier reads in Initialize and check nothing, so bad values surface only when the
 * notifier is created. Flags and ports are stored as ToString text, for example true becomes True
 * and 25 becomes 25, which bool.TryParse and int.TryParse read back.
 */
using System;
using System.Collections.Specialized;
using ALVATRO.ToolPattern.Notification.Notifiers;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  /// <summary>
  /// Parameterless constructor plus public setters let instances be stored in a serialized
  /// NotificationConfigurationPackage.
  /// </summary>
  [Serializable]
  public class NotifierConfiguration : INotifierConfiguration
  {
    /// <summary>
    /// Passed to the notifier as its name; the notifier then takes only messages whose category
    /// header matches it, an empty category matching only an empty one.
    /// </summary>
    public string Category { get; set; }
    public Type Type { get; set; }
    /// <summary>
    /// When null, NotificationConfigurator uses its standard factory; otherwise this type is
    /// resolved from the service locator.
    /// </summary>
    public Type FactoryType { get; set; }
    public NameValueCollection ParametersCollection { get; set; }

    public NotifierConfiguration()
    {      
    }

    /// <summary>
    /// No category and no factory type, so the standard factory builds the notifier and it takes
    /// only messages without a category.
    /// </summary>
    public NotifierConfiguration (Type type, NameValueCollection settings)
      : this (type, settings, null, null)
    {
    }

    public NotifierConfiguration(Type type, NameValueCollection settings, string category)
      : this (type, settings, category, null)
    {
    }

    /// <summary>
    /// Stores the arguments as given, without checks; the settings collection is kept by reference.
    /// </summary>
    public NotifierConfiguration(Type type, NameValueCollection settings, string category, Type factoryType)
    {
      Type = type;
      FactoryType = factoryType;
      Category = category;
      ParametersCollection = settings;
    }
  }

  public static class NotifierConfigurationFactory
  {
    /// <summary>
    /// Only the two values SmtpNotifierBase requires; the recipient then comes from each message's
    /// smtp_address header.
    /// </summary>
    public static NotifierConfiguration CreateSmtpNotifierConfiguration (string sender, string host)
    {
      var settings = new NameValueCollection
                     {
                         {"sender", sender},
                         {"host", host}
                     };

      return new NotifierConfiguration (typeof (SmtpNotifier), settings);
    }

    /// <summary>
    /// Credentials are applied later only when both username and password are non-empty.
    /// </summary>
    public static NotifierConfiguration CreateSmtpNotifierConfiguration (string sender, string host, string username, string password, bool enabledSsl)
    {
      var settings = new NameValueCollection
                     {
                         {"sender", sender},
                         {"host", host},
                         {"username", username},
                         {"password", password},
                         {"ssl", enabledSsl.ToString()}
                     };

      return new NotifierConfiguration (typeof (SmtpNotifier), settings);
    }

    /// <summary>
    /// The domain is added to the credential only when username and password are both set.
    /// </summary>
    public static NotifierConfiguration CreateSmtpNotifierConfiguration (string sender, string host, string domain, string username, string password, bool enabledSsl)
    {
      var settings = new NameValueCollection
                     {
                         {"sender", sender},
                         {"host", host},
                         {"domain", domain},
                         {"username", username},
                         {"password", password},
                         {"ssl", enabledSsl.ToString()}

                     };

      return new NotifierConfiguration (typeof (SmtpNotifier), settings);
    }

    /// <summary>
    /// The port is stored as text, e.g. 25 becomes the string 25, and must parse as an int when the
    /// notifier initializes.
    /// </summary>
    public static NotifierConfiguration CreateSmtpNotifierConfiguration (string sender, string host, string username, string password, bool enabledSsl, int port, string category, Type factoryType)
    {
      var settings = new NameValueCollection
                     {
                         {"sender", sender},
                         {"host", host},
                         {"username", username},
                         {"password", password},
                         {"ssl", enabledSsl.ToString()},
                         {"port", port.ToString()}
                     };

      return new NotifierConfiguration (typeof (SmtpNotifier), settings, category, factoryType);
    }

    public static NotifierConfiguration CreateSmtpNotifierConfiguration (string sender, string host, string domain, string username, string password, bool enabledSsl, int port, string category, Type factoryType)
    {
      var settings = new NameValueCollection
                     {
                         {"sender", sender},
                         {"host", host},
                         {"domain", domain},
                         {"username", username},
                         {"password", password},
                         {"ssl", enabledSsl.ToString()},
                         {"port", port.ToString()}
                     };

      return new NotifierConfiguration (typeof (SmtpNotifier), settings, category, factoryType);
    }

    /// <summary>
    /// Builds a setup for a notifier that always sends to this recipient instead of a per-message
    /// address; the recipient must match the e-mail pattern at initialization.
    /// </summary>
    public static NotifierConfiguration CreateSmtpAddressedNotifierConfiguration (string recipient, string sender, string host)
    {
      var settings = new NameValueCollection
                     {
                         {"recipient", recipient},
                         {"sender", sender},
                         {"host", host}
                     };

      return new NotifierConfiguration (typeof (SmtpAddressedNotifier), settings);
    }

    public static NotifierConfiguration CreateSmtpAddressedNotifierConfiguration (string recipient, string sender, string host, string username, string password, bool enabledSsl)
    {
      var settings = new NameValueCollection
                     {
                         {"recipient", recipient},
                         {"sender", sender},
                         {"host", host},
                         {"username", username},
                         {"password", password},
                         {"ssl", enabledSsl.ToString()}
                     };

      return new NotifierConfiguration (typeof (SmtpAddressedNotifier), settings);
    }

    public static NotifierConfiguration CreateSmtpAddressedNotifierConfiguration (string recipient, string sender, string host, string username, string password, bool enabledSsl, int port, string category, Type factoryType)
    {
      var settings = new NameValueCollection
                     {
                         {"recipient", recipient},
                         {"sender", sender},
                         {"host", host},
                         {"username", username},
                         {"password", password},
                         {"port", port.ToString()},
                         {"ssl", enabledSsl.ToString()}
                     };

      return new NotifierConfiguration (typeof (SmtpAddressedNotifier), settings, category, factoryType);
    }

    /// <summary>
    /// Stores the URI's OriginalString, which FtpNotifier parses back and accepts only as an
    /// absolute ftp URI.
    /// </summary>
    public static NotifierConfiguration CreateFtpNotifier(Uri ftpAddress)
    {
      var settings = new NameValueCollection
                     {
                         {"address",ftpAddress.OriginalString}
                     };

      return new NotifierConfiguration (typeof (FtpNotifier), settings);
    }

    /// <summary>
    /// An empty username means no credentials are sent, even when a password is given.
    /// </summary>
    public static NotifierConfiguration CreateFtpNotifier(Uri ftpAddress, string username, string password)
    {
      var settings = new NameValueCollection
                     {
                         {"address",ftpAddress.OriginalString},
                         {"username",username},
                         {"password", password}
                     };

      return new NotifierConfiguration (typeof (FtpNotifier), settings);
    }

    /// <summary>
    /// The category restricts uploads to messages whose ftp_notifier header equals it.
    /// </summary>
    public static NotifierConfiguration CreateFtpNotifier(Uri ftpAddress, string username, string password, string category, Type factoryType)
    {
      var settings = new NameValueCollection
                     {
                         {"address", ftpAddress.OriginalString},
                         {"username", username},
                         {"password", password}
                     };

      return new NotifierConfiguration (typeof (FtpNotifier), settings, category, factoryType);
    }
  }
}
