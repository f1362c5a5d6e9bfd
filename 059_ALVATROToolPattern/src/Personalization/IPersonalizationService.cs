using System;

namespace ALVATRO.ToolPattern.Personalization
{
    // Defines the base contract for personalization services.
    public interface IPersonalizationService
    {
        // Occurs when a view requests a save of update personalized values.
        event System.EventHandler SaveRequested;

        // Occurs when a view requests a reload of the personalized values.
        event System.EventHandler LoadRequested;

        // Resets the value of the parameter with the specified name.
        void ResetValue(string parameterName);

        // Sets the specified value to the parameter with the specified name.
        void SetValue<T>(string parameterName, T value);

        // Gets the value of the parameter with the specified name.
        T GetValue<T>(string parameterName);
    }
}
