namespace ALVATRO.ToolPattern.Presentation.Data
{
    // Represents an editable
    public interface IEditContextAware
    {
        // Returns the view's related edit context.
        IEditContext EditContext { get; }
    }
}
