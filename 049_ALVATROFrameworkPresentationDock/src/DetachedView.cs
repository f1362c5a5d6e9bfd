/*
 * Defines an attached boolean flag, false unless set, that marks a view object as detached;
 * DockManagerRegion reads it from a ViewModel's View to decide whether removing that view raises
 * BeforeViewRemoved.
 */
using System.Windows;


namespace ALVATRO.Framework.Presentation.Docking
{
    internal static class DetachedView
    {
        internal static System.Windows.DependencyProperty IsDetachedProperty =
            System.Windows.DependencyProperty.RegisterAttached("IsDetached", typeof(bool), typeof(DetachedView), new System.Windows.PropertyMetadata(false));
        internal static bool GetIsDetached(System.Windows.DependencyObject depObject)
        {
            return (bool)depObject.GetValue(IsDetachedProperty);
        }
        internal static void SetIsDetached(System.Windows.DependencyObject depObject, bool value)
        {
            depObject.SetValue(IsDetachedProperty, value);
        }
    }
}
