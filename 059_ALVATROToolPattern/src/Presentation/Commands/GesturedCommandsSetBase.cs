using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Base of the gestured command sets: a category name and the list of its commands.
    /// </summary>
    public abstract class GesturedCommandsSetBase : IGesturedCommandsSet
    {
        private readonly List<CommandMetadata> commands = new List<CommandMetadata>();

        public abstract string Category { get; }

        public IList<CommandMetadata> Commands
        {
            get { return commands; }
        }

        public event EventHandler<GesturedCommandChangedEventArgs> CommandChanged;
    }
}
