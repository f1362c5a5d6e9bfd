/*
 * Mail content with settable recipient, subject and body text strings.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Data
{
    public interface IMailContent
    {
        string To { get; set; }

        string Subject { get; set; }

        string Content { get; set; }
    }
}
