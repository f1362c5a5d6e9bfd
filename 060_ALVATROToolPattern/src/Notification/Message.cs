using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Notification
{
  /// <summary>
  /// A message whose body and header entries decide which notifiers pick it up and how it is sent.
  /// </summary>
  public class Message
  {
    /// <summary>
    /// Gets or sets the body of message.
    /// </summary>
    /// <value>The body.</value>
    public object Body { get; set; }

    /// <summary>
    /// Gets the header of message.
    /// </summary>
    /// <value>The header.</value>
    internal IDictionary<string, object> Header { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="Message"/> class.
    /// </summary>
    public Message ()
    {
      // Starts empty; the message extension methods add the routing keys that notifiers look for.
      Header = new Dictionary<string, object> ();
    }
  }
}
