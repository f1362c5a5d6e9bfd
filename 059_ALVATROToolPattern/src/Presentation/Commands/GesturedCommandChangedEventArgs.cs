using System;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Event data of <see cref="IGesturedCommandsSet.CommandChanged"/>.
    /// </summary>
    public class GesturedCommandChangedEventArgs : EventArgs
    {
    }
}
