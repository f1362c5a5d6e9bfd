using System.Data;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /// <summary>
    /// All WPF XXAML objects are instentiated with generic parameters 
    /// represented by <c>GenericArgument</c>. This class wraps a data set.
    /// </summary>
    public class DataSetArgument : GenericArgument
    {
        #region Properties

        public DataSet DataSetProperty;

        #endregion

        #region Static

        public static new PROPERTY_TYPE_ENUM TypeDesc()
        {
            return PROPERTY_TYPE_ENUM.DATASET_ARGUMENT;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the given data set itself, without copying it.
        /// </summary>
        public DataSetArgument(DataSet _dataset)
            : base()
        {
            DataSetProperty = _dataset;
        }

        #endregion
    }
}
