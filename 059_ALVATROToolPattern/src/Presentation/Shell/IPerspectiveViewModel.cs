/*
 * Perspective view model exposing a settable pin flag with property-change notification.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System.ComponentModel;

    public interface IPerspectiveViewModel : INotifyPropertyChanged
    {
        bool IsPinned { get; set; }
    }
}
