/*
 * Uploads a report stream under a file name and returns a string; it also sends mail messages.
 */
using System.IO;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public interface INotificationService
    {
        string UploadReport(Stream stream, string fileName);
        void SendMessage(MailDto mailMessage);
    }
}
