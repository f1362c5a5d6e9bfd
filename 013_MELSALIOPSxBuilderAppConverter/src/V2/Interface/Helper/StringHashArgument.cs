using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a string Dictionary.
    /// </summary>
    public class StringHashArgument : GenericArgument
    {
        #region Properties

        /// <summary>
        /// Holds the caller's dictionary itself, not a copy, so later changes to it show through
        /// here.
        /// </summary>
        public Dictionary<string, string> StringHashProperty;

        #endregion

        #region Construction

        /// <summary>
        /// Stores the dictionary given by the caller, which may be null.
        /// </summary>
        public StringHashArgument(Dictionary<string, string> _stringHash)
            : base()
        {
            StringHashProperty = _stringHash;
        }

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_HASH_ARGUMENT;
        }
        #endregion
    }
}
