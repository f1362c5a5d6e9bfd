namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    /// <summary>
    /// Plain divider between menu items; it has no order, unlike OrderedToolBarMenuButtonSeparator.
    /// </summary>
    public class ToolBarMenuButtonSeparator : ToolBarMenuButtonItem
    {
        public ToolBarMenuButtonSeparator()
        {
        }
    }
}
