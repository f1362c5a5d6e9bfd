using System;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Event data of an executed command model: the command parameter.
    /// </summary>
    public class ExecutedEventArgs<T> : EventArgs
    {
        public ExecutedEventArgs(T parameter)
        {
            Parameter = parameter;
        }

        public T Parameter { get; private set; }
    }
}
