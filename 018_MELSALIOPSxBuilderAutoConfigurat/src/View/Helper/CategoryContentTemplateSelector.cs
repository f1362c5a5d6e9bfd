/*
 * Chooses the data template for a category's content from the runtime type of its view model. Four
 * templates are set from XAML. Each one covers automatic or manual lists of packages or of package
 * segments. The type checks run in order and the first match wins. A null item, or a type that
 * matches none of the checks, falls through to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.CategoryContent;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View.Helper
{
    public class CategoryContentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AutomaticPackageListTemplate { get; set; }
        public DataTemplate PackageListTemplate { get; set; }
        public DataTemplate SegmentListTemplate { get; set; }
        public DataTemplate AutomaticSegmentListTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                // Checked first, so the automatic segment list wins whenever this type is matched.
                if (item is AutomaticChannelPackageSegmentListCategoryViewModel)
                {
                    return AutomaticSegmentListTemplate;
                }
                else if (item is ChannelPackageSegmentListCategoryViewModel || item is ProductPackageSegmentListCategoryViewModel)
                {
                    // Channel and product segment lists share one template.
                    return SegmentListTemplate;
                }
                else if (item is ChannelPackageListCategoryViewModel || item is MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.ProductPackageListCategoryViewModel)
                {
                    // The product package list type is written with its full namespace, while the
                    // others come from the imported Category namespace.
                    return PackageListTemplate;
                }
                else if (item is AutomaticChannelPackageListCategoryViewModel)
                {
                    return AutomaticPackageListTemplate;
                }

            }

            // For null or unknown items the base DataTemplateSelector returns null, so the default
            // content presentation is used.
            return base.SelectTemplate(item, container);
        }
    }
}
