/*
 * Supplies a Prism region for ItemsControl hosts in which every view is active and views stay
 * sorted by the Order in their status panel metadata. Items may be framework elements or view
 * models; for view models, the metadata is read from their View.
 */
namespace ALVATRO.Framework.Presentation.StatusBars
{
    using System;

    using Prism.Regions;

    using ALVATRO.ToolPattern.Presentation.StatusBars;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    public class StatusPanelRegionAdapter : ItemsControlRegionAdapter
    {
        public StatusPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override IRegion CreateRegion()
        {
            return new StatusPanelRegion();
        }

        private class StatusPanelRegion : AllActiveRegion
        {
            internal StatusPanelRegion()
            {
                // Setting SortComparison makes the region keep its views ordered by this
                // comparison.
                this.SortComparison = Comparison;
            }

            /// <summary>
            /// Sorts nulls first, then items without metadata, then by ascending Order. For
            /// example, Orders 2 and 5 give -1, so the order-2 item comes first. Two nulls, or two
            /// items without metadata, compare equal.
            /// </summary>
            private static int Comparison(object x, object y)
            {
                if (x == null)
                {
                    return y == null ? 0 : -1;
                }

                if (y == null)
                {
                    return 1;
                }

                var xMetadata = GetMetadata(x);
                var yMetadata = GetMetadata(y);

                if (xMetadata == null)
                {
                    return yMetadata == null ? 0 : -1;
                }

                if (yMetadata == null)
                {
                    return 1;
                }

                return xMetadata.Order.CompareTo(yMetadata.Order);
            }

            /// <summary>
            /// Treats the item as a FrameworkElement first, then falls back to a view model's View,
            /// and returns null when neither gives an element.
            /// </summary>
            private static IStatusPanelMetadata GetMetadata(object item)
            {
                var element = item as System.Windows.FrameworkElement;
                if (element == null)
                {
                    var viewModel = item as ViewModel;
                    if (viewModel != null)
                    {
                        element = viewModel.View as System.Windows.FrameworkElement;
                    }
                }

                if (element != null)
                {
                    return StatusPanelItems.GetMetadata(element);
                }

                return null;
            }
        }
    }
}
