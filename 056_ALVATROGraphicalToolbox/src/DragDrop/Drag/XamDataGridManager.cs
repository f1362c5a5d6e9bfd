namespace ALVATRO.GraphicalToolbox.DragDrop.Drag
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Infragistics.Windows.DataPresenter;
    using GraphicalToolbox.Utils;

    /// <summary>
    /// Encapsulates the drag behavior for an <see cref="XamDataGrid"/>
    /// </summary>
    internal class XamDataGridManager : DragManager<XamDataGrid>
    {
        internal XamDataGridManager(XamDataGrid target)
            : base(target)
        {
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Skip if the mouse down was on the header of a record presenter.
            // In that particular scenario, we dont want to start a drag
            var dataRecordPresenter = UIHelpers.FindVisualAncestorByType<DataRecordPresenter>(e.OriginalSource as DependencyObject);
            // A press inside a record presenter that shows header content never reaches the base
            // handler, so no drag starts there.
            if (dataRecordPresenter != null && dataRecordPresenter.HasHeaderContent)
            {
                return;
            }

            // If the mousedown happened on the grid ItemsPresenter, then proceed
            var itemsPresenter = UIHelpers.FindVisualAncestorByType<ItemsPresenter>(e.OriginalSource as DependencyObject);
            // The nearest ItemsPresenter must be the first one found under this grid; presses
            // outside it or in a nested presenter are ignored.
            if (itemsPresenter == null ||
                UIHelpers.FindVisualDescendantByType<ItemsPresenter>(Target) != itemsPresenter)
            {
                return;
            }

            // Only presses that pass both checks reach the base drag handling.
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
