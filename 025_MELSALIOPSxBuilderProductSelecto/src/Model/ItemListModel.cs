using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model
{
    /// <summary>
    /// The items a product list shows and the one selected among them.
    /// </summary>
    public class ItemListModel<TItem>
    {
        public ItemListModel() : this(new List<TItem>())
        {
        }

        public ItemListModel(IEnumerable<TItem> itemList)
        {
            ItemList = new List<TItem>(itemList);
        }

        public List<TItem> ItemList { get; private set; }

        public TItem Selection { get; set; }
    }
}
