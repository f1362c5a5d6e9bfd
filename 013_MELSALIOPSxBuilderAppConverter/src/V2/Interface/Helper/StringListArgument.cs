using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a string List.
    /// </summary>
    public class StringListArgument : GenericArgument
    {
        #region Properties

        /// <summary>
        /// Holds the caller's list itself, not a copy, so later changes to that list show through
        /// here.
        /// </summary>
        public List<string> StringListProperty;

        #endregion

        #region Construction

        /// <summary>
        /// Stores the list given by the caller, which may be null.
        /// </summary>
        public StringListArgument(List<string> _stringList) : base()
        {
            StringListProperty = _stringList;
        }

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.STRING_LIST_ARGUMENT;
        }
        #endregion

    }
}
