/*
 * Style selector for configuration rows. A CategoryViewModel item gets NormalStyle, and every
 * other item gets GroupStyle. Both styles are set from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View.Helper
{
    public class ConfigurationItemRowStyleConverter : StyleSelector
    {
        public Style NormalStyle
        {
            get;
            set;
        }
        public Style GroupStyle
        {
            get;
            set;
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Any other item takes the else branch, including null and group view models.
            if (item is CategoryViewModel)
            {
                return this.NormalStyle;
            }
            else
            {
                return this.GroupStyle;
            }
        }
    }
}
