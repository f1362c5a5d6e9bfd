/*
 * Defines string constants for SMTP and FTP in two parts of one static partial class, which the
 * compiler merges into a single class.
 */
namespace ALVATRO.ToolPattern.Notification
{
    internal static partial class MessageHeaderKeys
    {
        /// <summary>
        /// These are const, so callers have the values copied in when they are compiled and must be
        /// rebuilt if a value changes.
        /// </summary>
        public const string SmtpAddress = "smtp_address";
        public const string SmtpTopic = "smtp_topic";
        public const string SmtpAttachment = "smtp_attachment";
        public const string SmtpIsBodyHtml = "smtp_htmlbody";

        public const string SmtpNotifierCategory = "smtp_notifier";
    }

    internal static partial class MessageHeaderKeys
    {
        public const string FtpMarker = "ftp_marker";
        public const string FtpNotifierCategory = "ftp_notifier";
    }
}
