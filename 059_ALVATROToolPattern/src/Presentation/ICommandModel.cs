using System;
using System.ComponentModel;
using System.Windows.Input;

namespace ALVATRO.ToolPattern.Presentation
{
    // Defines the base contract for command models.
    public interface ICommandModel : ICommand, IDisposable, INotifyPropertyChanged
    {
        // Raises the event signaling that the command state may have changed.
        void RaiseCanExecuteChanged();
    }
}
