/*
 * Exposes the notifier element collection of the notification configuration section. It is read
 * and written through the ConfigurationSection indexer under the element name held in
 * NotifiersConfigurationName.
 */
using System.Configuration;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  /// <summary>
  /// Represents a section of notification data in configuration file.
  /// </summary>
  public class NotificationConfigurationSection : ConfigurationSection
  {
    private const string NotifiersConfigurationName = "notifiers";

    [ConfigurationProperty (NotifiersConfigurationName)]
    public NotifierElementsCollection Notifiers
    {
      get
      {
        return (NotifierElementsCollection) this[NotifiersConfigurationName];
      }

      set
      {
        this[NotifiersConfigurationName] = value;
      }
    }
  }
}
