/*
 * Kinds of tagged property value reported by IDataAccess.GetPropertyType; NO_PROPERTY comes first,
 * so it is zero and the default value.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public enum PROPERTY_TYPE_ENUM
    {
        #region enums

        NO_PROPERTY,
        GENERIC_ARGUMENT,
        BOOL_ARGUMENT,
        UINT_ARGUMENT,
        STRING_ARGUMENT,
        STRING_LIST_ARGUMENT,
        STRING_HASH_ARGUMENT,
        DATATABLE_ARGUMENT,
        DATAROW_ARGUMENT,
        DATASET_ARGUMENT

        #endregion
    }
}
