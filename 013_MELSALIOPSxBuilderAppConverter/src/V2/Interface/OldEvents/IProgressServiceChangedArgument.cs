/*
 * Event argument carrying one read-only flag, IsEnabled, for progress service changes.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents
{
    public interface IProgressServiceChangedArgument
    {
        bool IsEnabled { get; }
    }
}
