/*
 * Settings holding the whole list of recipient group configurations.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    using System.Collections.Generic;
    public interface IRecipientGroupsSettings
    {
        List<RecipientGroupConfiguration> Groups { get; set; }
    }
}
