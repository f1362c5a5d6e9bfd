using System.Windows;

namespace ALVATRO.ToolPattern.Presentation
{
    // Represents the default interface of property selectors.
    public interface IValueSelector
    {
        // Returns the selected property value for the specified target object.
        object SelectValue(DependencyObject component);
    }
}
