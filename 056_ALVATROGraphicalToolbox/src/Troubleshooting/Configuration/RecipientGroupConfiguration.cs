/*
 * Holds one named mail recipient group in a form XmlSerializer can read and write: whether it is
 * enabled, its list of recipients, and the subject and body text to send. Equality is by value:
 * the recipient lists are compared item by item in order, along with the scalar fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ALVATRO.ToolPattern.Parameters;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    [System.Serializable]
    [XmlInclude(typeof(RecipientConfiguration))]
    public class RecipientGroupConfiguration : IRecipientGroupConfiguration
    {
        #region Properties

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public List<RecipientConfiguration> Recipients { get; set; }

        public string MailMessage { get; set; }

        public string MailSubject { get; set; }

        #endregion

        #region Constructor

        public RecipientGroupConfiguration()
        {
            // Starts every instance with an empty list, so new and deserialized objects both have
            // Recipients to add to.
            Recipients = new List<RecipientConfiguration>();
        }

        #endregion

        #region Equals and GetHashCode implementation

        public bool Equals(RecipientGroupConfiguration other)
        {
            if (ReferenceEquals(null, other)) return false;
            // A null list on either side makes the groups unequal, even when both lists are null
            // or other is this same object.
            if (ReferenceEquals(null, Recipients)) return false;
            if (ReferenceEquals(null, other.Recipients)) return false;
            // SequenceEqual is order-sensitive, so groups holding the same recipients in a
            // different order are not equal. The string fields are compared ordinally and
            // case-sensitively.
            return Recipients.SequenceEqual(other.Recipients)
                && Name == other.Name
                && Enabled == other.Enabled
                && MailMessage == other.MailMessage
                && MailSubject == other.MailSubject;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type check means an instance of a derived class never equals a
            // RecipientGroupConfiguration.
            return obj.GetType() == typeof(RecipientGroupConfiguration) && Equals((RecipientGroupConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return Recipients.GetHashCode()
                ^ (Name ?? string.Empty).GetHashCode()
                ^ Enabled.GetHashCode()
                ^ (MailMessage ?? string.Empty).GetHashCode()
                ^ (MailSubject ?? string.Empty).GetHashCode();
        }

        #endregion
    }
}
