/*
 * Configuration for a named recipient group, with an enabled flag, its recipients, and the mail
 * subject and message text.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    using System.Collections.Generic;
    public interface IRecipientGroupConfiguration
    {
        string Name { get; set; }

        bool Enabled { get; set; }

        List<RecipientConfiguration> Recipients { get; set; }

        string MailMessage { get; set; }

        string MailSubject { get; set; }
    }
}
