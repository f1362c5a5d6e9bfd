/*
 * Holds one recipient's email address as a settable configuration value.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    public interface IRecipientConfiguration
    {
        string EmailAddress { get; set; }
    }
}
