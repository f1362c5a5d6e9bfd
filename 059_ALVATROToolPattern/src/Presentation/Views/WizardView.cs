namespace ALVATRO.ToolPattern.Presentation.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The control presenting a wizard's steps; the theme gives its template and, when enabled, animates the
    /// change of step.
    /// </summary>
    public class WizardView : Control
    {
        public static readonly DependencyProperty EnableAnimationProperty =
            DependencyProperty.Register("EnableAnimation", typeof(bool), typeof(WizardView), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether the change of step is animated.
        /// </summary>
        public bool EnableAnimation
        {
            get { return (bool)GetValue(EnableAnimationProperty); }
            set { SetValue(EnableAnimationProperty, value); }
        }
    }
}
