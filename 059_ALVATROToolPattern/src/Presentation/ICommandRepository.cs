using System.Collections.Generic;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation
{
    // Defines a collection of commands.
    public interface ICommandRepository : IDictionary<string, ICommandModel>, INotifyPropertyChanged
    {
        // Gets the parent command repository.
        ICommandRepository Parent { get; }
    }
}
