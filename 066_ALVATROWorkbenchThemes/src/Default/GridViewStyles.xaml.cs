/*
 * Gives GridView lists click-to-sort column headers. A click walks up the visual tree from the
 * header to its row presenter and then to the owning ItemsControl. It takes the default collection
 * view of that control's ItemsSource and reads the sort member from the clicked column's
 * DisplayMemberBinding path. It flips the direction if that member is already sorted, or starts
 * ascending. It shows and rotates the "Arrow" chevron on the clicked header, hides it on the
 * others, and replaces the view's sort with that one member.
 */
namespace ALVATRO.Workbench.Themes.Default
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using ALVATRO.GraphicalToolbox.Utils;

    public partial class GridViewStyles : ResourceDictionary
    {
        #region Construction

        public GridViewStyles()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Implementations

        /// <summary>
        /// Each guard below ends the handler silently. The padding header (the filler area past the
        /// last column) is skipped, as are headers with no row presenter or ItemsControl ancestor
        /// and controls with no default view. Columns whose DisplayMemberBinding is not a Binding
        /// with a path, such as columns drawn only through a CellTemplate, cannot be sorted.
        /// </summary>
        private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                var headerRowPresenter = UIHelpers.FindVisualAncestorByType<GridViewHeaderRowPresenter>(headerClicked);
                if (headerRowPresenter != null)
                {
                    ItemsControl listView = UIHelpers.FindVisualAncestorByType<ItemsControl>(headerRowPresenter);
                    if (listView != null)
                    {
                        ICollectionView dataView = CollectionViewSource.GetDefaultView(listView.ItemsSource);
                        if (dataView != null)
                        {
                            Binding headerBinding = headerClicked.Column.DisplayMemberBinding as Binding;
                            if (headerBinding != null)
                            {
                                PropertyPath sortPath = headerBinding.Path;
                                if (sortPath != null)
                                {
                                    string sortMember = sortPath.Path;
                                    if (sortMember != null)
                                    {
                                        // Ascending is used when the view holds no sort for this
                                        // member; for example, clicking "Name" while the view is
                                        // sorted by "Age" sorts by "Name" ascending.
                                        ListSortDirection sortDirection = ListSortDirection.Ascending;

                                        // Toggle the relevant header sort direction
                                        foreach (SortDescription sort in dataView.SortDescriptions)
                                        {
                                            // Only the first description naming this member
                                            // counts: Ascending becomes Descending and Descending
                                            // becomes Ascending, so repeated clicks on one header
                                            // alternate the order.
                                            if (sort.PropertyName == sortMember)
                                            {
                                                switch (sort.Direction)
                                                {
                                                    case ListSortDirection.Ascending:
                                                        sortDirection = ListSortDirection.Descending;
                                                        break;
                                                    case ListSortDirection.Descending:
                                                        sortDirection = ListSortDirection.Ascending;
                                                        break;
                                                }
                                                break;
                                            }
                                        }

                                        // update up/down chevron
                                        foreach (GridViewColumnHeader columnHeader in UIHelpers.GetVisualChildren(headerRowPresenter).OfType<GridViewColumnHeader>())
                                        {
                                            if (columnHeader.Role != GridViewColumnHeaderRole.Padding)
                                            {
                                                // The chevron is looked up by name inside each
                                                // header's applied template; headers whose template
                                                // has no element named "Arrow" are left untouched.
                                                Path arrow = columnHeader.Template.FindName("Arrow", columnHeader) as Path;
                                                if (arrow != null)
                                                {
                                                    if (columnHeader == headerClicked)
                                                    {
                                                        arrow.Visibility = Visibility.Visible;

                                                        // A new transform group replaces any earlier one, so
                                                        // the chevron's pose depends only on the new
                                                        // direction: -225 degrees plus a shift of 4 along Y
                                                        // for ascending, -45 degrees with no shift for
                                                        // descending.
                                                        TransformGroup group = new TransformGroup();
                                                        group.Children.Add(new ScaleTransform());
                                                        group.Children.Add(new SkewTransform());
                                                        switch (sortDirection)
                                                        {
                                                            case ListSortDirection.Ascending:
                                                                group.Children.Add(new RotateTransform(-225.0));
                                                                group.Children.Add(new TranslateTransform(0, 4));
                                                                break;
                                                            case ListSortDirection.Descending:
                                                                group.Children.Add(new RotateTransform(-45.0));
                                                                group.Children.Add(new TranslateTransform());
                                                                break;
                                                        }
                                                        arrow.RenderTransform = group;
                                                    }
                                                    else
                                                    {
                                                        // Hidden rather than Collapsed keeps the space the
                                                        // chevron occupies, so header layout stays the same
                                                        // as the sorted column changes.
                                                        arrow.Visibility = Visibility.Hidden;
                                                    }
                                                }
                                            }
                                        }

                                        // update sorting direction
                                        dataView.SortDescriptions.Clear();
                                        // Together with the Clear just before, this leaves exactly
                                        // one sort description, so sorting by a new column drops
                                        // the previous key instead of adding a secondary one.
                                        dataView.SortDescriptions.Add(new SortDescription(sortMember, sortDirection));
                                        // Makes the view rebuild its order with the new
                                        // description.
                                        dataView.Refresh();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
