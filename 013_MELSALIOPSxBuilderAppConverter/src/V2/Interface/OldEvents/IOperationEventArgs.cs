/*
 * Event arguments tagged with one operation type, either load or save.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public interface IOperationEventArgs
    {
        OPERATION_TYPE_ENUM OperationType { get; }
    }
}
