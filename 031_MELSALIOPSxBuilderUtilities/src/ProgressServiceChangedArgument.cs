using System;
using MELSALIO.PSxBuilder.Interface.Events;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// What ProgressService tells its listeners on each change: whether the progress is shown.
    /// </summary>
    public class ProgressServiceChangedArgument : EventArgs, IProgressServiceChangedArgument
    {
        public ProgressServiceChangedArgument(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; private set; }
    }
}
