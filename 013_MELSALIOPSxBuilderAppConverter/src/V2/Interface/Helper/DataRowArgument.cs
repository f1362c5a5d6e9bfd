using System.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XXAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a data row.
    /// </summary>
    public class DataRowArgument : GenericArgument
    {
        #region Properties

        public DataRow DataRowProperty;

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATAROW_ARGUMENT;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the given data row itself, without copying it.
        /// </summary>
        public DataRowArgument(DataRow _datarow)
            : base()
        {
            DataRowProperty = _datarow;
        }

        #endregion
    }
}
