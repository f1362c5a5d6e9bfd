/*
 * Builds notification Message objects, one kind for an FTP upload from a stream and file name and
 * one for mail.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    using ALVATRO.ToolPattern.Notification;

    public interface INotificationMessageFactory
    {
        Message CreateFtpMessage(System.IO.Stream stream, string fileName);

        Message CreateMailMessage(MailDto message);
    }
}
