namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System.Windows;

    /// <summary>
    /// Settings of a docking region, attached to the control hosting it: whether view switches are
    /// announced as contextual display mode changes, whether Undo and Redo go to the active view,
    /// and the scope under which the region's layout is stored.
    /// </summary>
    public static class DockRegion
    {
        public static readonly DependencyProperty AllowContextualSwitchProperty =
            DependencyProperty.RegisterAttached("AllowContextualSwitch", typeof(bool), typeof(DockRegion), new PropertyMetadata(false));

        public static readonly DependencyProperty UndoRedoSupportProperty =
            DependencyProperty.RegisterAttached("UndoRedoSupport", typeof(bool), typeof(DockRegion), new PropertyMetadata(false));

        public static readonly DependencyProperty LayoutScopeProperty =
            DependencyProperty.RegisterAttached("LayoutScope", typeof(string), typeof(DockRegion), new PropertyMetadata(null));

        public static bool GetAllowContextualSwitch(DependencyObject element)
        {
            return (bool)element.GetValue(AllowContextualSwitchProperty);
        }

        public static void SetAllowContextualSwitch(DependencyObject element, bool value)
        {
            element.SetValue(AllowContextualSwitchProperty, value);
        }

        public static bool GetUndoRedoSupport(DependencyObject element)
        {
            return (bool)element.GetValue(UndoRedoSupportProperty);
        }

        public static void SetUndoRedoSupport(DependencyObject element, bool value)
        {
            element.SetValue(UndoRedoSupportProperty, value);
        }

        public static string GetLayoutScope(DependencyObject element)
        {
            return (string)element.GetValue(LayoutScopeProperty);
        }

        public static void SetLayoutScope(DependencyObject element, string value)
        {
            element.SetValue(LayoutScopeProperty, value);
        }
    }
}
