/*
 * Code-behind for a ribbon group that turns clicks on undo and redo menu entries into calls on the
 * view model. Each handler takes the MenuItem that raised the click and reads its header as a
 * NumberedUndoItem. It then passes that item's Order to UndoRedoRibbonViewModel.Undo or Redo. A
 * click on an entry whose Order is 3 calls Undo(3) or Redo(3).
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Ribbon;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary> UndoRedo user control for RibbonGroup </summary>
    public partial class UndoRedoControl : RibbonGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UndoRedoControl"/> class.
        /// </summary>
        public UndoRedoControl()
        {
            // Builds the content declared in the XAML part of this partial class.
            this.InitializeComponent();
        }

        private void MenuToolUndo_Click(object sender, RoutedEventArgs e)
        {
            // OriginalSource is used instead of sender so the item actually clicked inside the
            // menu is found; clicks from anything that is not a MenuItem are ignored.
            MenuItem menuItem = e.OriginalSource as MenuItem;
            if (menuItem != null)
            {
                // The direct cast throws if the header is a non-null object of another type; a
                // null header passes and is skipped by the check below.
                var numberedUndoItem = (NumberedUndoItem)menuItem.Header;
                if (numberedUndoItem != null)
                {
                    // A null DataContext skips the call, while a DataContext of another type
                    // throws at the cast.
                    UndoRedoRibbonViewModel vm = (UndoRedoRibbonViewModel)this.DataContext;
                    if (vm != null)
                    {
                        vm.Undo(numberedUndoItem.Order);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the undo handler but calls Redo with the entry's order.
        /// </summary>
        private void MenuToolRedo_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = e.OriginalSource as MenuItem;
            if (menuItem != null)
            {
                var numberedUndoItem = (NumberedUndoItem)menuItem.Header;
                if (numberedUndoItem != null)
                {
                    UndoRedoRibbonViewModel vm = (UndoRedoRibbonViewModel)this.DataContext;
                    if (vm != null)
                    {
                        vm.Redo(numberedUndoItem.Order);
                    }
                }
            }
        }
    }
}
