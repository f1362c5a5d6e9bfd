using System.ComponentModel;
using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// Binds a view model's view to the view model: the view's DataContext is the view model, set again whenever
    /// the view model gets another view.
    /// </summary>
    public class BindingExtension : ExtensionBase
    {
        private const string ViewProperty = "View";

        public override void Attach(ViewModel owner)
        {
            Requires.NotNull(owner, "owner");

            owner.PropertyChanged += OnOwnerPropertyChanged;

            Bind(owner);
        }

        private static void OnOwnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ViewProperty)
            {
                Bind((ViewModel)sender);
            }
        }

        private static void Bind(ViewModel owner)
        {
            // Only framework elements (and content elements) carry a DataContext.
            var element = owner.View as FrameworkElement;
            if (element != null)
            {
                if (element.CheckAccess())
                {
                    element.DataContext = owner;
                }
                else
                {
                    element.Dispatcher.Invoke(() => element.DataContext = owner);
                }
                return;
            }

            var content = owner.View as FrameworkContentElement;
            if (content != null)
            {
                if (content.CheckAccess())
                {
                    content.DataContext = owner;
                }
                else
                {
                    content.Dispatcher.Invoke(() => content.DataContext = owner);
                }
            }
        }
    }
}
