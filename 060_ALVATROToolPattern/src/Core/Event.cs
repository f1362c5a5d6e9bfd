/*
 * Extension methods that call a handler only when it is not null. Each overload takes the delegate
 * as a parameter, so the null check and the call use the same reference, and a handler removed by
 * another thread between them cannot turn it null.
 */
using System;
using System.ComponentModel;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Raises events safely: nothing happens when no handler is attached.
    /// </summary>
    public static class Event
    {
        public static void Raise(this EventHandler handler, object sender)
        {
            // The plain overload passes EventArgs.Empty, so handlers never receive null args from
            // this path.
            Raise(handler, sender, EventArgs.Empty);
        }

        public static void Raise(this EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void Raise(this PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void Raise(this CancelEventHandler handler, object sender, CancelEventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
