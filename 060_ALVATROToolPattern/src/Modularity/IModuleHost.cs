/*
 * Contract for hosting one module: it exposes the module's context, manifest, instance, status and
 * error info, raises StatusChanged, and supports property change notification and disposal.
 */
using System;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.Modularity
{
    /// <summary>
    /// Defines functionality for a module host.
    /// </summary>
    public interface IModuleHost : INotifyPropertyChanged, IDisposable
    {
        ModuleContext ModuleContext { get; }

        IModuleManifest ModuleManifest { get; }

        IModule Module { get; }

        ModuleStatus Status { get; }

        ModuleErrorInfo ErrorInfo { get; }

        event EventHandler<ModuleStatusChangedEventArgs> StatusChanged;
    }
}
