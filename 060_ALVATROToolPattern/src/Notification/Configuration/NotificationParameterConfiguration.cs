/*
 * Supplies notifier configurations read from a parameter service. The package is fetched by
 * parameter name on the first read of Notifiers and cached as an array, so later changes to the
 * stored parameter are not seen by this instance.
 */
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern.Notification.Exceptions;
using ALVATRO.ToolPattern.Parameters;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  public class NotificationParameterConfiguration : INotificationConfiguration
  {
    private readonly IParametersService service;
    private readonly string parameterName;
    private ICollection<INotifierConfiguration> notifiers;

    public NotificationParameterConfiguration(IParametersService parameterService, string parameterName)
    {
      service = parameterService;
      this.parameterName = parameterName;
    }

    public ICollection<INotifierConfiguration> Notifiers
    {
      get
      {
        if (notifiers == null)
        {
          InitializeNotifiersConfiguration();
        }

        return notifiers;
      }
    }

    private void InitializeNotifiersConfiguration()
    {
      var notifierPackage = service.GetValue<NotificationConfigurationPackage>(parameterName);

      if (notifierPackage == null)
      {
          // A missing parameter value fails here instead of giving an empty list; the cache stays
          // unset, so the next read tries again.
          throw new NotificationConfigurationException(Messages.EmptyConfigurationParameter);
      }

      notifiers = notifierPackage.Notifiers.Cast<INotifierConfiguration>().ToArray();
    }
  }
}
