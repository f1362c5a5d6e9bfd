/*
 * Event arguments telling whether the item list was updated.
 */
namespace MELSALIO.Common.Interface.EventArgs
{
    public interface IItemListControlChangedEventArgs : IEventArgs
    {
        bool IsItemListUpdated { get; }
    }
}
