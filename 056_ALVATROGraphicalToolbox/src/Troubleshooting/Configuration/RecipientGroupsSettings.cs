/*
 * Wraps the full list of recipient groups as one XML-serializable settings object. Its value
 * equality compares the groups pairwise, in list order, through
 * RecipientGroupConfiguration.Equals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ALVATRO.ToolPattern.Parameters;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    [System.Serializable]
    [XmlInclude(typeof(RecipientGroupConfiguration))]
    public class RecipientGroupsSettings : IRecipientGroupsSettings
    {
        #region Properties

        public List<RecipientGroupConfiguration> Groups { get; set; }

        #endregion

        #region Constructor

        public RecipientGroupsSettings()
        {
            // An empty list rather than null, so Equals can run on a freshly built object.
            Groups = new List<RecipientGroupConfiguration>();
        }

        #endregion

        #region Equals and GetHashCode implementation

        public bool Equals(RecipientGroupsSettings other)
        {
            if (ReferenceEquals(null, other)) return false;
            // Null on either side yields false, so a settings object whose Groups was set to null
            // is unequal even to itself.
            if (ReferenceEquals(null, Groups)) return false;
            if (ReferenceEquals(null, other.Groups)) return false;
            // Two lists of equal length whose groups match position by position are equal;
            // reordering the groups makes them unequal.
            return Groups.SequenceEqual(other.Groups);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj.GetType() == typeof(RecipientGroupsSettings) && Equals((RecipientGroupsSettings)obj);
        }

        public override int GetHashCode()
        {
            return Groups.GetHashCode();
        }

        #endregion
    }
}
