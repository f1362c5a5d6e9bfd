/*
 * Binds a window's position, size and state two-way to an IWindowStateSettings object supplied
 * through an attached property. Moves and resizes flow back into the settings, and the stored
 * values restore the window. Setting a settings object on a Window installs five bindings, and
 * setting null removes them. On anything that is not a Window, the value is only stored. Both Get
 * and Set reject a null target through Requires.NotNull.
 */
using System.Windows;
using System.Windows.Data;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Views;

namespace ALVATRO.Workbench.Shell.Views
{
    public static class WindowSettings
    {
        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.RegisterAttached(
                "Settings",
                typeof(IWindowStateSettings),
                typeof(WindowSettings),
                new PropertyMetadata(OnSettingsChanged));

        private static void OnSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (window == null)
            {
                return;
            }

            // A null value, or one that is not IWindowStateSettings, leads to unbinding, which
            // removes bindings made by an earlier non-null value.
            var settings = e.NewValue as IWindowStateSettings;
            if (settings != null)
            {
                BindSettings(window, settings);
            }
            else
            {
                UnbindSettings(window);
            }
        }

        private static void BindSettings(Window window, IWindowStateSettings settings)
        {
            // TwoWay mode lets user moves and resizes update the settings, and lets the settings
            // place the window.
            window.SetBinding(Window.TopProperty,
                DataBindingHelper.CreateBindingObject(
                    nameof(Window.Top),
                    BindingMode.TwoWay,
                    settings));

            window.SetBinding(Window.LeftProperty,
                DataBindingHelper.CreateBindingObject(
                    nameof(Window.Left),
                    BindingMode.TwoWay,
                    settings));

            window.SetBinding(Window.HeightProperty,
                DataBindingHelper.CreateBindingObject(
                    nameof(Window.Height),
                    BindingMode.TwoWay,
                    settings));

            window.SetBinding(Window.WidthProperty,
                DataBindingHelper.CreateBindingObject(
                    nameof(Window.Width),
                    BindingMode.TwoWay,
                    settings));

            // The window state is bound under the name State rather than under the window
            // property's own name.
            window.SetBinding(Window.WindowStateProperty,
                DataBindingHelper.CreateBindingObject(
                    "State",
                    BindingMode.TwoWay,
                    settings));

            // A NaN Top or Left means no stored position, so the window is centred. For example,
            // Top=NaN with Left=100 still gives CenterScreen, while Top=50 with Left=100 gives
            // Manual, and the bound values then place the window.
            window.WindowStartupLocation = double.IsNaN(settings.Top) || double.IsNaN(settings.Left)
                ? WindowStartupLocation.CenterScreen
                : WindowStartupLocation.Manual;
        }

        private static void UnbindSettings(Window window)
        {
            // Clears the same five properties that BindSettings binds; WindowStartupLocation is
            // left as it was set.
            BindingOperations.ClearBinding(window, Window.TopProperty);
            BindingOperations.ClearBinding(window, Window.LeftProperty);
            BindingOperations.ClearBinding(window, Window.HeightProperty);
            BindingOperations.ClearBinding(window, Window.WidthProperty);
            BindingOperations.ClearBinding(window, Window.WindowStateProperty);
        }

        public static IWindowStateSettings GetSettings(DependencyObject component)
        {
            Requires.NotNull(component, nameof(component));

            return (IWindowStateSettings)component.GetValue(SettingsProperty);
        }

        public static void SetSettings(DependencyObject component, IWindowStateSettings value)
        {
            Requires.NotNull(component, nameof(component));

            component.SetValue(SettingsProperty, value);
        }
    }
}
