namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XXAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a string.
    /// </summary>
    public class StringArgument : GenericArgument
    {
        #region Properties

        public string StringProperty;

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_ARGUMENT;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the given string as it is, including null.
        /// </summary>
        public StringArgument(string _string)
            : base()
        {
            StringProperty = _string;
        }

        #endregion
    }
}
