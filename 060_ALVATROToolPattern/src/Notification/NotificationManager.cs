using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder2;

namespace ALVATRO.ToolPattern.Notification
{
  /// <summary>
  ///   A message sender class which sends all the message through specific communication medium.
  /// </summary>
  /// <remarks>
  ///   This class provides a container for <see cref = "INotifier" /> and a method to send a message using
  ///   this notifier to process this message.
  /// </remarks>
  public class NotificationManager : INotificationManager
  {
    private readonly IList<INotifier> notifiers;

    /// <summary>
    ///   Gets the notifiers
    /// </summary>
    /// <value>The notifiers.</value>
    public ICollection<INotifier> Notifiers
    {
      get
      {
        return notifiers;
      }
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref = "NotificationManager" /> class.
    /// </summary>
    public NotificationManager ()
    {
      // Starts with no notifiers; Send does nothing until notifiers are added or a configurator
      // fills the list.
      notifiers = new List<INotifier> ();
    }

    /// <summary>
    ///   Sends the specified message.
    /// </summary>
    /// <param name = "message">The message.</param>
    public void Send (Message message)
    {
      // A binary body is disposed after every notifier has run, so one stream is shared by all
      // notifiers and cannot be resent afterwards. A non-binary body makes this a null using,
      // which is allowed.
      using (message.Body as BinaryContent)
      {
        foreach (var notifier in Notifiers)
        {
          // Every notifier is offered the message; each one decides through its own matching
          // whether to act, so several notifiers may send the same message.
          notifier.Process (message);
        }
      }
    }
  }
}
