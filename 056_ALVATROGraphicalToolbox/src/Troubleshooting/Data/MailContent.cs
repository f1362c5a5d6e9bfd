/*
 * Plain serializable record of one mail to send: recipient, subject and body text.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Data
{
    [System.Serializable]
    public class MailContent : IMailContent
    {
        #region Properties

        public string To { get; set; }

        public string Subject { get; set; }

        public string Content { get; set; }

        #endregion
    }
}
