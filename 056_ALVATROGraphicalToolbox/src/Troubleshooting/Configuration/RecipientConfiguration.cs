/*
 * A recipient is compared by address alone: equality and the hash code both use only EmailAddress,
 * so two instances with the same address match as set members or dictionary keys.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    /// <summary>
    /// One mail recipient of a recipient group; equal when the addresses are.
    /// </summary>
    [System.Serializable]
    public class RecipientConfiguration : IRecipientConfiguration
    {
        #region Properties

        public string EmailAddress { get; set; }

        #endregion

        #region Equals and GetHashCode implementation

        public bool Equals(RecipientConfiguration other)
        {
            if (ReferenceEquals(null, other)) return false;
            // Ordinal string comparison; two null addresses count as equal.
            return EmailAddress == other.EmailAddress;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type must match, so a derived instance never equals through this overload.
            return obj.GetType() == typeof(RecipientConfiguration) && Equals((RecipientConfiguration)obj);
        }

        public override int GetHashCode()
        {
            // A null address hashes like the empty string.
            return (EmailAddress ?? string.Empty).GetHashCode();
        }

        #endregion
    }
}
