/*
 * Kinds returned by IDataAccess.GetPropertyType: none, generic, bool, uint, string variants, and
 * data table, row and set.
 */
namespace MELSALIO.PSxBuilder.Interface.Internal
{
	/// <summary>
	/// Data access property types
	/// </summary>
	public enum PROPERTY_TYPE_ENUM
	{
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
	}
}
