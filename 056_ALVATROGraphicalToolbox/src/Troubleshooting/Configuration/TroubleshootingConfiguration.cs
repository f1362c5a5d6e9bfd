/*
 * Builds the notifier configurations that deliver troubleshooting reports, using FTP and SMTP
 * settings stored in the parameters service. The settings are looked up by fixed identifiers on
 * every property read. The notifier list is built once, on first access, and then cached. Building
 * the list needs both settings to be present; a missing one surfaces as a NotifierException from
 * the Notifiers getter.
 */
using System.Collections.Generic;
using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
using ALVATRO.ToolPattern.Notification;
using ALVATRO.ToolPattern.Notification.Configuration;
using ALVATRO.ToolPattern.Notification.Notifiers;
using ALVATRO.ToolPattern.Parameters;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    public class TroubleshootingConfiguration : ITroubleshootingConfiguration, INotificationConfiguration
    {
        /// <summary>
        /// Null until Notifiers is first read; afterwards it holds the cached FTP and SMTP notifier
        /// configurations.
        /// </summary>
        private ICollection<INotifierConfiguration> notifiers;
        private readonly IParametersService parametersService;

        #region Properties

        public ICollection<INotifierConfiguration> Notifiers
        {
            get
            {
                if (notifiers == null)
                {
                    // FTP comes first, then SMTP. If either factory call throws, the field stays
                    // null and the next read tries again. Once it is set, later changes to the
                    // stored settings are not picked up.
                    notifiers = new List<INotifierConfiguration> {CreateFtpNotifier(), CreateSmtpNotifier()};
                }
                return notifiers;
            }
        }

        public IFtpSettings FtpSettings
        {
            // Queried anew on each read, so the value reflects the parameters service at that
            // moment and may be null.
            get { return parametersService.GetValue<IFtpSettings>(TroubleshootingConfiguration.FtpSettingsIdentifier); }
        }

        public ISmtpSettings SmtpSettings
        {
            get { return parametersService.GetValue<ISmtpSettings>(TroubleshootingConfiguration.SmtpSettingsIdentifier); }
        }

        #endregion

        #region Constructor

        public TroubleshootingConfiguration(IParametersService parametersService)
        {
            this.parametersService = parametersService;
        }

        #endregion

        #region Private methods

        private NotifierConfiguration CreateSmtpNotifier()
        {
            ISmtpSettings smtpParameter = SmtpSettings;
            if (smtpParameter == null)
            {
                // Checked here because every argument below is read from smtpParameter.
                throw new NotifierException("SMTP server configuration is missing.");
            }
            // Port is unwrapped with .Value, so the stored settings must include a port or this
            // call throws InvalidOperationException.
            return
                NotifierConfigurationFactory.CreateSmtpNotifierConfiguration(
                    smtpParameter.Sender,
                    smtpParameter.Host,
                    smtpParameter.Domain,
                    smtpParameter.UserName,
                    smtpParameter.Password,
                    false,
                    smtpParameter.Port.Value,
                    null,
                    typeof(StandardNotifierFactory));
        }

        private NotifierConfiguration CreateFtpNotifier()
        {
            IFtpSettings ftpParameter = FtpSettings;
            if (ftpParameter == null)
            {
                throw new NotifierException("FTP server configuration is missing.");
            }
            // Location must be an absolute URI string; new Uri throws on a null or malformed value
            // before the factory is reached.
            return NotifierConfigurationFactory.CreateFtpNotifier(
                    new System.Uri(ftpParameter.Location),
                    ftpParameter.UserName,
                    ftpParameter.Password);
        }

        #endregion

        #region Private constants

        /// <summary>
        /// Keys under which the parameters service holds the FTP and SMTP settings; they must match
        /// the identifiers the settings are stored with.
        /// </summary>
        private const string FtpSettingsIdentifier = "http://zallanex-electric.com/parameters/general/troubleshooting/ftpsettings";
        private const string SmtpSettingsIdentifier = "http://zallanex-electric.com/parameters/general/troubleshooting/smtpsettings";

        #endregion
    }
}
