/*
 * Marks a message for FTP delivery and names the FTP notifier category to take it; Header.Add
 * throws if the key is already present.
 */
using ALVATRO.ToolPattern.Notification;
using ALVATRO.ToolPattern.Notification.Notifiers;

namespace ALVATRO.ToolPattern.Notification.MessageExtensions
{
    public static class FtpMessageExtensions
    {
        public static void AddFtpHeader(this Message message)
        {
            message.Header.Add ("ftp_marker", true);
        }

        public static void AddFtpNotifierCategory (this Message message, string category)
        {
            message.Header.Add ("ftp_notifier", category);
        }
    }
}
