using System;
using System.Collections.Specialized;

namespace ALVATRO.ToolPattern.Notification
{
    /// <summary>
    /// Defines a notifier definition model.
    /// </summary>
    public interface INotifierConfiguration
    {
        /// <summary>
        /// Gets the category name of the defined notifier.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Gets the notifier implementation type.
        /// </summary>
        Type Type { get; }

        /// <summary>
        /// Gets the notifier implementation's instance factory.
        /// </summary>
        Type FactoryType { get; }

        /// <summary>
        /// Gets the notifier configuration attribute collection.
        /// </summary>
        NameValueCollection ParametersCollection { get; }
    }
}
