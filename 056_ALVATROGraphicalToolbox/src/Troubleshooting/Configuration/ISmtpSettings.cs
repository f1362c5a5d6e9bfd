/*
 * SMTP settings for sender, host, domain and credentials as strings, with Port nullable so it may
 * be left unset.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    public interface ISmtpSettings
    {
        string Sender { get; set; }
        string Host { get; set; }
        int? Port { get; set; }
        string Domain { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
    }
}
