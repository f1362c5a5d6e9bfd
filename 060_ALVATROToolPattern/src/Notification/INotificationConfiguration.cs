using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Notification
{
    /// <summary>
    /// Defines a <see cref="INotificationManager"/> configuration model.
    /// </summary>
    public interface INotificationConfiguration
    {
        /// <summary>
        /// Gets a collection of notifier category definitions.
        /// </summary>
        ICollection<INotifierConfiguration> Notifiers { get; }
    }
}
