using System;

namespace ALVATRO.ToolPattern.Presentation
{
    // Defines a contract for a presenter aware of its state of activity.
    public interface IActiveAware
    {
        // Gets or sets a value indicating whether the UI element is active.
        bool IsActive { get; set; }

        // Occurs when the value of the IsActive property changes.
        event EventHandler IsActiveChanged;
    }
}
