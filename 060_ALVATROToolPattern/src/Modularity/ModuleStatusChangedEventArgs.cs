namespace ALVATRO.ToolPattern.Modularity
{
    using System;

    /// <summary>
    /// Arguments of <see cref="IModuleHost.StatusChanged"/>: the status before and after the change.
    /// </summary>
    public class ModuleStatusChangedEventArgs : EventArgs
    {
        public ModuleStatusChangedEventArgs(ModuleStatus oldStatus, ModuleStatus newStatus)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        public ModuleStatus OldStatus { get; private set; }

        public ModuleStatus NewStatus { get; private set; }
    }
}
