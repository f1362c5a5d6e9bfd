/*
 * Extends the notification configuration with FTP and SMTP settings, both exposed only through
 * getters.
 */
using ALVATRO.ToolPattern.Notification;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    public interface ITroubleshootingConfiguration : INotificationConfiguration
    {
        IFtpSettings FtpSettings { get; }
        ISmtpSettings SmtpSettings { get; }
    }
}
