using System;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Event data of a command model's availability query: the command parameter and the answer,
    /// true unless a handler sets it to false.
    /// </summary>
    public class CanExecuteEventArgs<T> : EventArgs
    {
        public CanExecuteEventArgs(T parameter)
        {
            Parameter = parameter;
            CanExecute = true;
        }

        public T Parameter { get; private set; }

        public bool CanExecute { get; set; }
    }
}
