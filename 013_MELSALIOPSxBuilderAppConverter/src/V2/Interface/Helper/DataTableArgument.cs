using System.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XXAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a data table.
    /// </summary>
    public class DataTableArgument : GenericArgument
    {
        #region Properties

        public DataTable DataTableProperty;

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATATABLE_ARGUMENT;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the given data table itself, without copying it.
        /// </summary>
        public DataTableArgument(DataTable _datatable)
            : base()
        {
            DataTableProperty = _datatable;
        }

        #endregion
    }
}
