namespace ALVATRO.Workbench.Shell.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    /// <summary>
    /// Provide style for menu item. It differs from default in that it can take style from parent is can't find in application resources.
    /// </summary>
    public class StyleMenuItem : MenuItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StyleMenuItem"/> class.
        /// </summary>
        public StyleMenuItem()
        {
            // The selector lets view-model items take their menu item style from their own view's
            // resources.
            this.ItemContainerStyleSelector = new ContainerStyleSelector();

            // workaround to make model views be key aware DataContexts
            this.Resources.Add(new DataTemplateKey(typeof(ViewModel)), new DataTemplate(typeof(ViewModel)));
        }

        /// <summary>
        /// Holds main logic for selecting container styles.
        /// </summary>
        private class ContainerStyleSelector : StyleSelector
        {
            /// <summary>
            /// Overrides default behavior and tries to use menu item style from resources of view model's view.
            /// </summary>
            /// <param name="item">Container object.</param>
            /// <param name="container">Container element object.</param>
            /// <returns>Container style.</returns>
            public override Style SelectStyle(object item, DependencyObject container)
            {
                ViewModel viewModel = item as ViewModel;
                if (viewModel != null)
                {
                    // A view that is a ResourceDictionary, or a FrameworkElement through its own
                    // resources, can supply a style; in any other case the default selection applies.
                    ResourceDictionary resources = viewModel.View as ResourceDictionary;
                    FrameworkElement element = viewModel.View as FrameworkElement;
                    if (element != null)
                    {
                        resources = element.Resources;
                    }

                    if (resources != null)
                    {
                        // This returns null when the dictionary has no MenuItem entry or it is not
                        // a Style, and the container then keeps its default style.
                        return resources[typeof(MenuItem)] as Style;
                    }
                }

                return base.SelectStyle(item, container);
            }
        }
    }
}
