using ALVATRO.ToolPattern.Presentation.Ribbons;

namespace JaldaVex.Business.Interfaces
{
    /// <summary>
    /// A recent-items list that also saves its items and adds or updates an item in place.
    /// </summary>
    public interface IRecentItemsManagerEx : IRecentItemsManager
    {
        void SaveItems();

        void AddOrModifyItem(RecentItemsSettings item, bool forceOrder);
    }
}
