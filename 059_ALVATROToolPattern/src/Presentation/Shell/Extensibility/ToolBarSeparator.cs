namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    /// <summary>
    /// Sealed: a toolbar divider carries nothing but its position.
    /// </summary>
    public sealed class ToolBarSeparator : ToolBarItem
    {
        public ToolBarSeparator(int order)
            : base(order)
        {
        }
    }
}
