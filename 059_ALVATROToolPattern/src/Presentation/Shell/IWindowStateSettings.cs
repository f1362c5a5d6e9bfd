/*
 * Holds a window's size, position and WindowState as settable values that raise PropertyChanged.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System.ComponentModel;
    using System.Windows;

    public interface IWindowStateSettings : INotifyPropertyChanged
    {
         double Height { get; set; }

         double Width { get; set; }

         double Top { get; set; }

         double Left { get; set; }

         WindowState State { get; set; }

    }
}
