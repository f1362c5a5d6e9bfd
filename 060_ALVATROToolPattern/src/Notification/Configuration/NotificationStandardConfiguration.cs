/*
 * Supplies notifier configurations from the section named notification, wrapping its notifier
 * elements, or an empty element collection when the section is not defined.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Collections;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  /// <summary>
  /// Stores information about notifier settings form configuration file.
  /// </summary>
  /// <seealso cref="NotifierConfiguration"/>
  /// <seealso cref="NotifierElement"/>
  public class NotificationStandardConfiguration : ConfigurationBase<NotificationConfigurationSection>, INotificationConfiguration
  {
    private CollectionWrapper<INotifierConfiguration> notifiers;

    #region Implementation of INotificationConfiguration

    public ICollection<INotifierConfiguration> Notifiers
    {
      get
      {
        if (notifiers == null)
        {
          // Built once on first access; with no section defined, Notifiers is an empty collection
          // rather than null or an error.
          notifiers = new CollectionWrapper<INotifierConfiguration>(IsSectionDefined ? Section.Notifiers : new NotifierElementsCollection  ());
        }

        return notifiers;
      }
    }

    #endregion
    public NotificationStandardConfiguration (IConfigurationAccessor configurationAccessor)
      : base (configurationAccessor, "notification", false)
    {
    }
  }
}
