using System;

namespace ALVATRO.ToolPattern.Presentation
{
    // Defines a repository for UI contexts.
    public interface IUIContextRepository
    {
        // Gets or sets the context with the specified key.
        IUIContext this[string key] { get; set; }
    }

    // Represents the default interface for a context object.
    public interface IUIContext
    {
        // Gets the data object.
        object Data { get; }

        // Occurs when the value of the Data property changes.
        event EventHandler DataChanged;

        // Refresh data.
        void Refresh();
    }

    // Represents the default interface for a conext object.
    public interface IUIContext<T> : IUIContext
    {
        // Gets the data object.
        new T Data { get; }
    }
}
