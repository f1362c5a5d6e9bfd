/*
 * Creates a notifier of the configured type through its parameterless constructor, then
 * initializes it with the category as its name and the parameter collection.
 */
using System;
using ALVATRO.ToolPattern.Notification.Configuration;

namespace ALVATRO.ToolPattern.Notification.Notifiers
{
    public class StandardNotifierFactory : INotifierFactory
    {
        public INotifier CreateNotifier(INotifierConfiguration notifierConfiguration)
        {
               var notifier =(INotifier)Activator.CreateInstance(notifierConfiguration.Type);
               notifier.Initialize(notifierConfiguration.Category, notifierConfiguration.ParametersCollection);
               return notifier;
        }
    }
}
