namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XXAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a bool and string property.
    /// </summary>
    public class BoolArgument : GenericArgument
    {
        #region Properties

        /// <summary>
        /// These two fields are always set together, so the string is exactly "TRUE" or "FALSE" and
        /// agrees with the bool.
        /// </summary>
        private string _BoolStringProperty;
        private bool _BoolProperty;

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.BOOL_ARGUMENT;
        }

        #endregion

        #region Constructors

        /// <summary>With a bool as argument.</summary>
        /// <remarks>The string property is updated to match the value.</remarks>
        public BoolArgument(bool _value)
            : base()
        {
            updateBoolValue(_value);

            // This second update repeats the first and leaves the same state.
            updateBoolValue((_value ? "TRUE" : "FALSE"));
        }

        /// <summary>With a string as argument.</summary>
        /// <remarks>The bool property is updated to match the value.</remarks>
        public BoolArgument(string _string)
            : base()
        {
            // Only the exact, case-sensitive text "TRUE" gives true; "true", null or any other
            // text gives false.
            updateBoolValue(_string);
            updateBoolValue(_string == "TRUE");
        }

        #endregion

        #region Accessors

        private void updateBoolValue(bool value)
        {
            if (value)
            {
                _BoolStringProperty = "TRUE";
                _BoolProperty = true;
            }
            else
            {
                _BoolStringProperty = "FALSE";
                _BoolProperty = false;
            }
        }


        /// <summary>
        /// Any text other than the exact "TRUE" is stored as false, and the text itself is
        /// normalised to "FALSE".
        /// </summary>
        private void updateBoolValue(string value)
        {
            if (value == "TRUE")
            {
                _BoolProperty = true;
                _BoolStringProperty = "TRUE";
            }
            else
            {
                _BoolProperty = false;
                _BoolStringProperty = "FALSE";
            }
        }

        ///<summary> As string. 100% sync with the BoolProperty. </summary>
        public string BoolStringProperty
        {
            get { return _BoolStringProperty; }
            set { updateBoolValue(value); }
        }
        ///<summary> As bool. 100% sync with the BoolStringProperty. </summary>
        public bool BoolProperty
        {
            get { return _BoolProperty; }
            set { updateBoolValue(value); }
        }

        #endregion

    }
}
