namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    /// <summary>
    /// A mail to send with a troubleshooting report: the recipient, subject and text of an
    /// <see cref="Data.IMailContent"/>.
    /// </summary>
    [System.Serializable]
    public class MailDto
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
