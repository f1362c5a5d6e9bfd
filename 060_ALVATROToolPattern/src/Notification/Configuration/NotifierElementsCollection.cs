using System.Configuration;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
  /// <summary>
  /// Represents a collection of notifiers which are provided in configuration file.
  /// </summary>
  /// <seealso cref="NotifierElement"/>
  [ConfigurationCollection (typeof (NotifierElement))]
  public class NotifierElementsCollection : ConfigurationElementCollection
  {
    protected override ConfigurationElement CreateNewElement ()
    {
      return new NotifierElement ();
    }

    protected override object GetElementKey (ConfigurationElement element)
    {
      // Keys by the per-instance Id, so elements are never merged or treated as duplicates.
      return ((NotifierElement) element).Id;
    }
  }
}
