using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.GraphicalToolbox.EventLogGrid
{
    /// <summary>
    /// Field preference model.  Defines the actual field name to display on the grid, 
    /// the displayed label and the order where the field should be located on the grid view.
    /// </summary>
    [Serializable]
    public class FieldPreference : PropertyChangedBase
    {
        /// <summary>
        /// Field name found in the UI.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Column header
        /// </summary>
        public string FieldLabel { get; set; }

        /// <summary>
        /// Column width
        /// </summary>
        public int FieldWidth { get; set; }

        /// <summary>
        /// Defines the column visibility
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Column order position
        /// </summary>
        public int Order { get; set; }
       
        /// <summary>
        /// Column data type
        /// </summary>
        public Type FieldType { get; set; }

        /// <summary>
        /// Whether is a mapped field
        /// </summary>
        public bool IsMapped { get; set; }

        /// <summary>
        /// Whether is a fixed field
        /// </summary>
        public bool IsFixed { get; set; }

        /// <summary>
        /// Whether is an internal field
        /// </summary>
        public bool IsInternal { get; set; }

        /// <summary>
        /// Whether is a field from merged events
        /// </summary>
        public bool IsMerged { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FieldPreference()
        {
        }

        /// <summary>
        /// Creates a copy of a given FieldPreference, if it isn't null, otherwise the target instance is set to default values.
        /// </summary>
        /// <param name="priviousFieldPreference"></param>
        public FieldPreference(FieldPreference priviousFieldPreference)
        {
            // A null source leaves every property at its type default: empty strings become null,
            // numbers zero, flags false. FieldWidth and FieldType are not copied, so the new
            // instance keeps width 0 and a null type.
            if (priviousFieldPreference != null)
            {
                this.FieldName = priviousFieldPreference.FieldName;
                this.FieldLabel = priviousFieldPreference.FieldLabel;
                this.Order = priviousFieldPreference.Order;
                this.Visible = priviousFieldPreference.Visible;
                this.IsFixed = priviousFieldPreference.IsFixed;
                this.IsInternal = priviousFieldPreference.IsInternal;
                this.IsMapped = priviousFieldPreference.IsMapped;
                this.IsMerged = priviousFieldPreference.IsMerged;
            }
        }

        /// <summary>
        /// Create a copy of this instance of FieldPreference
        /// </summary>
        /// <returns></returns>
        public FieldPreference Clone()
        {
            // This goes through the generic Clone extension, not the copy constructor, so which
            // members are copied depends on that helper.
            return this.Clone<FieldPreference>();
        }

        /// <summary>
        /// See http://msdn.microsoft.com/en-us/library/system.object.equals.aspx
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            bool result = true;

            FieldPreference other = obj as FieldPreference;

            // Inside an instance method this is never null, so this test cannot succeed; a null
            // obj reaches the check below and returns false.
            if (this == null && obj == null)
            {
                return true;
            }

            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // A null or empty FieldName on this side is left out of the comparison, so it matches
            // any name on the other side. The same holds for FieldLabel and FieldType, which makes
            // the relation asymmetric: a.Equals(b) can be true while b.Equals(a) is false.
            if (!String.IsNullOrEmpty(this.FieldName))
            {
                result &= this.FieldName.Equals(other.FieldName);
            }

            if (!String.IsNullOrEmpty(this.FieldLabel))
            {
                result &= this.FieldLabel.Equals(other.FieldLabel);
            }

            // Visible, Order and the four flags are always compared; FieldWidth never is, so two
            // preferences differing only in width are equal.
            result &= this.Visible.Equals(other.Visible);

            result &= this.Order.Equals(other.Order);            

            if (this.FieldType != null)
            {
                result &= this.FieldType.Equals(other.FieldType);
            }

            result &= this.IsMapped.Equals(other.IsMapped);
            result &= this.IsFixed.Equals(other.IsFixed);
            result &= this.IsInternal.Equals(other.IsInternal);
            result &= this.IsMerged.Equals(other.IsMerged);

            return result;
        }

        /// <summary>
        /// See http://msdn.microsoft.com/en-us/library/system.object.gethashcode.aspx
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Only FieldName feeds the hash, which is consistent with Equals ignoring other
            // members, but a null FieldName throws here.
            return FieldName.GetHashCode();
        }
    }
}
