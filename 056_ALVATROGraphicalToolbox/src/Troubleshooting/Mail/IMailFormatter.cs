/*
 * Formats a message string and exposes a read-only parameter collection.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Mail
{
    public interface IMailFormatter
    {
        ParameterCollection Parameters { get; }

        string Format(string message);
    }
}
