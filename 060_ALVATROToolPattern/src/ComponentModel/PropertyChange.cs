using System;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Raises property change notifications through a class's own raise method.
    /// </summary>
    public static class PropertyChange
    {
        /// <summary>
        /// Notifies the change of <paramref name="propertyName"/>, then of each property that depends on it.
        /// </summary>
        public static void RaiseChange(Action<PropertyChangedEventArgs> raise, string propertyName, params string[] dependantProperties)
        {
            Requires.NotNull(raise, "raise");

            raise(new PropertyChangedEventArgs(propertyName));
            if (dependantProperties != null)
            {
                foreach (string dependant in dependantProperties)
                {
                    raise(new PropertyChangedEventArgs(dependant));
                }
            }
        }
    }
}
