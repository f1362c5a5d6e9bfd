using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using ALVATRO.ToolPattern;

using ALVATRO.ToolPattern.Presentation.Views;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Globalization;

namespace ALVATRO.Workbench.Themes.Zallanex.Themes
{
    public partial class WizardStyles : ResourceDictionary
    {
        /// <summary>
        /// Active step to show.
        /// </summary>
        public static readonly DependencyProperty ActiveStepProperty =
            DependencyProperty.RegisterAttached("ActiveStep", typeof(object), typeof(WizardStyles), new PropertyMetadata(OnActiveStepChanged));

        /// <summary>
        /// Currently navigating step.
        /// </summary>
        public static readonly DependencyProperty NavigatingStepProperty =
            DependencyProperty.RegisterAttached("NavigatingStep", typeof(object), typeof(WizardStyles));

        /// <summary>
        /// Current navigating direction.
        /// </summary>
        public static readonly DependencyProperty NavigatingDirectionProperty =
            DependencyProperty.RegisterAttached("NavigatingDirection", typeof(NavigatingDirection), typeof(WizardStyles));

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WizardStyles()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Called when the active step was changed.
        /// </summary>
        /// <param name="d">The object this event is attached to.</param>
        /// <param name="e">The event details.</param>
        static void OnActiveStepChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wizard = d as WizardView;
            if (wizard != null && wizard.EnableAnimation)
            {
                var template = wizard.Template;
                if (template != null)
                {
                    var active = template.FindName("ActiveStep", wizard) as FrameworkElement;
                    var navigating = template.FindName("NavigatingStep", wizard) as FrameworkElement;

                    // Both named parts must exist in the template; otherwise the step swaps with
                    // no animation.
                    if (active != default(FrameworkElement) && navigating != default(FrameworkElement))
                    {
                        // The step being left is stored so it stays available while the slide
                        // runs.
                        SetNavigatingStep(wizard, e.OldValue);
                        // The direction is read at the moment ActiveStep changes, so OnButtonClick
                        // must set it before the step changes.
                        var direction = GetNavigatingDirection(wizard);
                        var activeTranslateTransform = new TranslateTransform();
                        var navigatingTranslateTransform = new TranslateTransform();

                        var activeTranslateMultiBinding = new MultiBinding();
                        // Both transforms bind to the width and Tag of the same element, so the
                        // two parts move in step over one distance.
                        activeTranslateMultiBinding.Bindings.Add(new Binding("ActualWidth") { Source = active });
                        activeTranslateMultiBinding.Bindings.Add(new Binding("Tag") { Source = active });
                        activeTranslateMultiBinding.Converter = new ActiveStepTransformConverter(direction);
                        
                        var navigatingTranslateMultiBinding = new MultiBinding();
                        navigatingTranslateMultiBinding.Bindings.Add(new Binding("ActualWidth") { Source = active });
                        navigatingTranslateMultiBinding.Bindings.Add(new Binding("Tag") { Source = active });
                        navigatingTranslateMultiBinding.Converter = new NavigatingStepTransformConverter(direction);

                        BindingOperations.SetBinding(activeTranslateTransform, TranslateTransform.XProperty, activeTranslateMultiBinding);
                        BindingOperations.SetBinding(navigatingTranslateTransform, TranslateTransform.XProperty, navigatingTranslateMultiBinding);

                        active.RenderTransform = activeTranslateTransform;
                        navigating.RenderTransform = navigatingTranslateTransform;

                        // Before the animation starts, Tag must hold a double; with a non-double
                        // the converters return UnsetValue and X stays at its default of 0.
                        active.Tag = double.NaN;
                        navigating.Visibility = Visibility.Visible;

                        // Tag runs from 0 to 100 over 200 ms and acts as the percentage of the
                        // slide done.
                        var animation = new DoubleAnimation(0, 100, new Duration(TimeSpan.FromMilliseconds(200)));
                        // The animation holds Tag at 100 once it completes, which leaves the
                        // active part at X 0 after the navigating part is hidden.
                        animation.Completed += (s, a) =>
                        {
                            ClearNavigatingStep(wizard);
                            navigating.Visibility = Visibility.Collapsed;
                        };

                        // Animating Tag rather than X lets the converters recompute positions if
                        // the width changes during the slide.
                        active.BeginAnimation(FrameworkElement.TagProperty, animation);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the currently active step.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        /// <returns>Currently active step</returns>
        public static object GetActiveStep(DependencyObject component)
        {
            Requires.NotNull(component, "component");
            return component.GetValue(ActiveStepProperty);
        }

        /// <summary>
        /// Sets the currently active step.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        /// <param name="active">Currently active step.</param>
        public static void SetActiveStep(DependencyObject component, object active)
        {
            Requires.NotNull(component, "component");
            component.SetValue(ActiveStepProperty, active);
        }

        /// <summary>
        /// Clears active step property from given component.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        public static void ClearActiveStep(DependencyObject component)
        {
            Requires.NotNull(component, "component");
            component.ClearValue(ActiveStepProperty);
        }

        /// <summary>
        /// Gets the currently navigating step.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        /// <returns>Currently active step.</returns>
        public static object GetNavigatingStep(DependencyObject component)
        {
            Requires.NotNull(component, "component");
            return component.GetValue(NavigatingStepProperty);
        }

        /// <summary>
        /// Sets the currently navigating step.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        /// <param name="navigating">Currently navigating step.</param>
        public static void SetNavigatingStep(DependencyObject component, object navigating)
        {
            Requires.NotNull(component, "component");
            component.SetValue(NavigatingStepProperty, navigating);
        }

        /// <summary>
        /// Clears the currently navigating step.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        public static void ClearNavigatingStep(DependencyObject component)
        {
            Requires.NotNull(component, "component");
            component.ClearValue(NavigatingStepProperty);
        }

        /// <summary>
        /// Gets the current navigating direction.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        /// <returns>Currenr navigating direction.</returns>
        public static NavigatingDirection GetNavigatingDirection(DependencyObject component)
        {
            Requires.NotNull(component, "component");
            return (NavigatingDirection)component.GetValue(NavigatingDirectionProperty);
        }

        /// <summary>
        /// Sets the current navigating direction.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        /// <param name="direction">Current navigating direction.</param>
        public static void SetNavigatingDirection(DependencyObject component, NavigatingDirection direction)
        {
            Requires.NotNull(component, "component");
            component.SetValue(NavigatingDirectionProperty, direction);
        }

        /// <summary>
        /// Clears navigating direction from property.
        /// </summary>
        /// <param name="component">Component from xaml theme.</param>
        public static void ClearNavigatingDirection(DependencyObject component)
        {
            Requires.NotNull(component, "component");
            component.ClearValue(NavigatingDirectionProperty);
        }

        /// <summary>
        /// Called when a wizard button is clicked.
        /// </summary>
        /// <param name="sender">The item raising this event.<c>Button</c> expected.</param>
        /// <param name="e">Unused.</param>
        void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Tag holds the element whose direction is set, and the button carries the direction
            // as an attached value.
            var button = sender as FrameworkElement;
            if (button != null)
            {
                var context = button.Tag as DependencyObject;
                if (context != null)
                {
                    SetNavigatingDirection(context, GetNavigatingDirection(button));
                }
            }
        }

        /// <summary>
        /// Called when a wizard message is clicked.
        /// </summary>
        /// <param name="sender">The item raising this event.<c>ContentPresenter</c> expected.</param>
        /// <param name="e">Unused.</param>
        void OnMessageClick(object sender, RoutedEventArgs e)
        {
            var presenter = sender as FrameworkElement;
            if (presenter != null)
            {
                // FindName searches the namescope the presenter belongs to.
                var message = presenter.FindName("Message") as FrameworkElement;
                if (message != null)
                {
                    // Handing the presenter's Tag to the Message element passes on which message
                    // was clicked.
                    message.Tag = presenter.Tag;
                }
            }
        }

        /// <summary>
        /// Describes the navigation direction.
        /// </summary>
        public enum NavigatingDirection
        {
            /// <summary>
            /// Forward navigation.
            /// </summary>
            Forward,

            /// <summary>
            /// Backward navigation.
            /// </summary>
            Backward
        }

        /// <summary>
        /// Customization of transformation.
        /// </summary>
        private class ActiveStepTransformConverter : IMultiValueConverter
        {
            /// <summary>
            /// Navigation direction.
            /// </summary>
            private NavigatingDirection direction;

            /// <summary>
            /// Default Constructor.
            /// </summary>
            /// <param name="direction">Navigation direction.</param>
            internal ActiveStepTransformConverter(NavigatingDirection direction)
            {
                this.direction = direction;
            }

            /// <inheritdoc cref="IMultiValueConverter.Convert(Object[], global::System.Type, Object, global::System.Globalization.CultureInfo)"/>
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                // Two doubles are required, width then percentage; anything else yields UnsetValue
                // and the binding falls back.
                if (values.Length == 2 && values[0] is double && values[1] is double)
                {
                    var width = (double)values[0];
                    var step = (double)values[1];
                    // Forward moves from -width to 0, backward from width to 0. Example: width 400
                    // and step 50 gives -200 forward and 200 backward.
                    return direction == NavigatingDirection.Forward ? -1 * width + width * step / 100 : width - width * step / 100;
                }

                return DependencyProperty.UnsetValue;
            }

            /// <inheritdoc cref="IMultiValueConverter.ConvertBack(Object, global::System.Type[], Object, global::System.Globalization.CultureInfo)"/>
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                // The bindings run one way only, so no reverse conversion is provided.
                throw ExceptionBuilder.NotSupported();
            }
        }

        /// <summary>
        /// Customization of transformation.
        /// </summary>
        private class NavigatingStepTransformConverter : IMultiValueConverter
        {
            /// <summary>
            /// Navigation direction.
            /// </summary>
            private NavigatingDirection direction;

            /// <summary>
            /// Default Constructor.
            /// </summary>
            /// <param name="direction">Navigation direction.</param>
            internal NavigatingStepTransformConverter(NavigatingDirection direction)
            {
                this.direction = direction;
            }

            /// <inheritdoc cref="IMultiValueConverter.Convert(Object[], global::System.Type, Object, global::System.Globalization.CultureInfo)"/>
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                if (values.Length == 2 && values[0] is double && values[1] is double)
                {
                    var width = (double)values[0];
                    var step = (double)values[1];
                    // Forward moves from 0 to width, backward from 0 to -width. Example: width 400
                    // and step 50 gives 200 forward and -200 backward, so this part moves the same
                    // way as the first one.
                    return direction == NavigatingDirection.Forward ? width * step / 100 : 0 - width * step / 100;
                }

                return DependencyProperty.UnsetValue;
            }

            /// <inheritdoc cref="IMultiValueConverter.ConvertBack(Object, global::System.Type[], Object, global::System.Globalization.CultureInfo)"/>
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw ExceptionBuilder.NotSupported();
            }
        }
    }
}
