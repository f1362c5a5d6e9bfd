namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>This class is used to represent generic Tag
    /// properties used by User Interface WPF elements. It is 
    /// a means to capture generic connection between UI WPF 
    /// elements and Models.
    /// 
    /// NOTES:
    /// 1.  This set of classes (GenericArgument, StringListArgument, StringHashArgument, ...)
    ///     makes it possible to pass a value to a object instentiated from a 
    ///     WPF class.
    /// 2.  A TAG match a property or a field from WPF XAML declaration.
    /// 3.  To create a WPF object, you need to instantiate the WPF class and pass 
    ///     the value to that instance. All WPF classes are derived from DependencyObject.
    /// </summary>
    public class GenericArgument
    {

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public GenericArgument() : base() { }


        #endregion

        #region Static

        /// <summary>
        /// Type tag of the base wrapper; each subclass hides this with "new" to give its own tag.
        /// Because these methods are static, the tag depends on the type named in the call, not on
        /// the object's real type.
        /// </summary>
        public static PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.GENERIC_ARGUMENT;
        }
        #endregion
    }
}
