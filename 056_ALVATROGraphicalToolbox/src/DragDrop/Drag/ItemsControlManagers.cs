namespace ALVATRO.GraphicalToolbox.DragDrop.Drag
{
    using System.Windows.Controls;

    /// <summary>
    /// Drag behavior of a <see cref="DataGrid"/>: a drag starts on one of its rows.
    /// </summary>
    internal class DataGridManager : DragManager<DataGrid, DataGridRow>
    {
        internal DataGridManager(DataGrid target)
            : base(target)
        {
        }
    }

    /// <summary>
    /// Drag behavior of a <see cref="TreeView"/>: a drag starts on one of its items.
    /// </summary>
    internal class TreeViewManager : DragManager<TreeView, TreeViewItem>
    {
        internal TreeViewManager(TreeView target)
            : base(target)
        {
        }
    }

    /// <summary>
    /// Drag behavior of a <see cref="ListBox"/>: a drag starts on one of its items.
    /// </summary>
    internal class ListBoxManager : DragManager<ListBox, ListBoxItem>
    {
        internal ListBoxManager(ListBox target)
            : base(target)
        {
        }
    }

    /// <summary>
    /// Drag behavior of any other <see cref="ItemsControl"/>: a drag starts on one of its item
    /// containers, which are content presenters.
    /// </summary>
    internal class ItemsControlManager : DragManager<ItemsControl, ContentPresenter>
    {
        internal ItemsControlManager(ItemsControl target)
            : base(target)
        {
        }
    }
}
