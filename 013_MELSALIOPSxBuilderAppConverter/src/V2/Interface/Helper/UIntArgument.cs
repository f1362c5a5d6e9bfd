using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XXAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a UInt.
    /// </summary>
    public class UIntArgument : GenericArgument
    {
        #region Properties

        public uint UIntProperty;

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.UINT_ARGUMENT;
        }

        #endregion

        #region Constructors

        public UIntArgument(uint _uint)
            : base()
        {
            UIntProperty = _uint;
        }

        /// <summary>
        /// Text that cannot be parsed, such as null, a negative number or a value above
        /// UInt32.MaxValue, leaves the value at 0 without any error.
        /// </summary>
        public UIntArgument(string _string)
            : base()
        {
            try
            {
                UIntProperty = UInt32.Parse(_string);
            }
            catch
            {
            }
        }

        #endregion
    }
}
