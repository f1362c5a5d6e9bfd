/*
 * Rebuilds a notification manager's notifier list from a notification configuration. Each notifier
 * configuration is turned into a notifier by a factory: the type named by FactoryType, resolved
 * through the service locator, or a shared standard factory when FactoryType is null.
 */
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Notification.Notifiers;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  public class NotificationConfigurator : INotificationConfigurator
  {
    private readonly INotificationConfiguration configuration;
    private readonly IServiceLocator serviceLocator;
    private readonly INotifierFactory standardFactory;

    public NotificationConfigurator(INotificationConfiguration configuration, IServiceLocator locator)
    {
      this.configuration = configuration;
      serviceLocator = locator;
      standardFactory = new StandardNotifierFactory();
    }

    public void Configure(INotificationManager manager)
    {
      Requires.NotNull(manager, "manager");

      // Existing notifiers are dropped first, so calling Configure again replaces the list rather
      // than appending to it.
      manager.Notifiers.Clear();

      foreach (INotifierConfiguration notifierConfiguration in configuration.Notifiers)
      {
        INotifierFactory factory = notifierConfiguration.FactoryType != null
                                     ? (INotifierFactory) serviceLocator.GetInstance(notifierConfiguration.FactoryType)
                                     : standardFactory;

        manager.Notifiers.Add(factory.CreateNotifier(notifierConfiguration));
      }
    }
  }
}
