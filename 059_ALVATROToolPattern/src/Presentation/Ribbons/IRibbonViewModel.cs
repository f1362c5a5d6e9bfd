namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
    /// <summary>
    /// Marks the view models shown in a ribbon.
    /// </summary>
    public interface IRibbonViewModel
    {
    }
}
