using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ALVATRO.GraphicalToolbox.Utils;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.DragDrop.Drag
{
    /// <summary>
    /// Represents an object used to manage a drag operation for a <see cref="ItemsControl"/> object.
    /// </summary>
    /// <typeparam name="TControl">The type of the control.</typeparam>
    /// <typeparam name="TContainer">The type of the container.</typeparam>
    internal class DragManager<TControl, TContainer> : DragManager<TControl> where TControl : ItemsControl where TContainer : DependencyObject
    {
        internal DragManager(TControl target) : base(target)
        {
        }


        /// <summary>
        /// Sealed so derived managers cannot skip the container check. A press arms the drag only
        /// inside an item container owned by this control; presses on empty space or outside
        /// containers are ignored.
        /// </summary>
        protected sealed override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DependencyObject container = UIHelpers.FindVisualAncestorByType<TContainer>(e.OriginalSource as DependencyObject);
            while (container != null)
            {
                ItemsControl control = ItemsControl.ItemsControlFromItemContainer(container);
                if (control == Target)
                {
                    base.OnPreviewMouseLeftButtonDown(e);
                    return;
                }

                // When containers nest, such as items of a hierarchical control, the walk moves up
                // to the owning item until it reaches this control or leaves the chain.
                container = control as TContainer;
            }
        }
    }
}
