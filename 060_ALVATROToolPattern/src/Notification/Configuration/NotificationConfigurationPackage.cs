/*
 * Serializable container for a list of notifier configurations; the constructor gives a fresh
 * package an empty, non-null list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  [Serializable]
  public class NotificationConfigurationPackage
  {
    public List<NotifierConfiguration> Notifiers { get; set; }

    public NotificationConfigurationPackage()
    {
      Notifiers = new List<NotifierConfiguration> ();
    }
  }
}
