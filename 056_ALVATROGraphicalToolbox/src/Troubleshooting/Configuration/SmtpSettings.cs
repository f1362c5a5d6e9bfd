/*
 * Carries the SMTP server details used to mail reports: sender address, host, optional port,
 * domain and credentials. It can be built empty or filled in one call, and it compares by value
 * across all six fields.
 */
using ALVATRO.ToolPattern.Parameters;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    [System.Serializable]
    public class SmtpSettings : ISmtpSettings
    {
        #region Properties

        public string Sender { get; set; }

        public string Host { get; set; }

        /// <summary>
        /// Nullable, but the SMTP notifier built in TroubleshootingConfiguration reads Port.Value
        /// from its ISmtpSettings, so a port must be set by then.
        /// </summary>
        public int? Port { get; set; }

        public string Domain { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every property null. A public parameterless constructor is what XmlSerializer
        /// needs to create the object.
        /// </summary>
        public SmtpSettings()
        {
        }

        public SmtpSettings(string sender, string host, int? port, string domain, string userName, string password)
        {
            Sender = sender;
            Host = host;
            Port = port;
            Domain = domain;
            UserName = userName;
            Password = password;
        }

        #endregion

        #region Equals and GetHashCode implementation

        public bool Equals(SmtpSettings other)
        {
            if (ReferenceEquals(null, other)) return false;
            // All six fields must match. Strings compare ordinally, so host names that differ only
            // in case are unequal, and two null ports count as equal.
            return Host == other.Host
                && Port == other.Port
                && Domain == other.Domain
                && UserName == other.UserName
                && Password == other.Password
                && Sender == other.Sender;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj.GetType() == typeof(SmtpSettings) && Equals((SmtpSettings)obj);
        }

        public override int GetHashCode()
        {
            // A null string or a missing port contributes the hash of an empty string or zero, so
            // two objects that Equals finds equal because both fields are null get the same hash.
            return (Host ?? string.Empty).GetHashCode()
                ^ (Port.HasValue ? Port.Value.GetHashCode() : 0)
                ^ (Domain ?? string.Empty).GetHashCode()
                ^ (UserName ?? string.Empty).GetHashCode()
                ^ (Sender ?? string.Empty).GetHashCode()
                ^ (Password ?? string.Empty).GetHashCode();
        }

        #endregion
    }
}
