using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    // Represents a set of commands that accept multiple gestures.
    public interface IGesturedCommandsSet
    {
        // Gets the category name.
        string Category { get; }

        // Gets a list of command metadata.
        IList<CommandMetadata> Commands { get; }

        // Occurs when the command changed.
        event EventHandler<GesturedCommandChangedEventArgs> CommandChanged;
    }
}
