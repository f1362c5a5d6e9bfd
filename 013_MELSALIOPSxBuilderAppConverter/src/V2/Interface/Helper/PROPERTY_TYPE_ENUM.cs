/*
 * Codes IDataAccess.GetPropertyType returns for a tag; NO_PROPERTY is zero and the rest follow
 * from GENERIC_ARGUMENT at one.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
	public enum PROPERTY_TYPE_ENUM
	{
		NO_PROPERTY = 0,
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
    /*************************************************/
}
