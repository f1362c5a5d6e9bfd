/*
 * The two operation kinds an IOperationEventArgs reports: load and save.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public enum OPERATION_TYPE_ENUM
    {
        LOAD_OPERATION,
        SAVE_OPERATION
    }
}
