/*
 * Converts between CancelEventArgs and CancelEventData in both directions and writes a client's
 * Cancel answer back into the original args; any other types are passed to the base converter.
 */
using System;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
    public class CancelEventConverter : EventConverter
    {
        public override EventArgs Convert(EventData data)
        {
            CancelEventData cancelEventData = data as CancelEventData;
            if (cancelEventData != null)
            {
                return new CancelEventArgs(cancelEventData.Cancel);
            }
            return base.Convert(data);
        }

        /// <summary>
        /// Used when the service raises an event: Cancel=true in the args becomes a CancelEventData
        /// with Cancel=true for the clients.
        /// </summary>
        public override EventData Convert(EventArgs args)
        {
            CancelEventArgs cancelEventArgs = args as CancelEventArgs;
            if (cancelEventArgs != null)
            {
                return new CancelEventData
                {
                    Cancel = cancelEventArgs.Cancel
                };
            }
            return base.Convert(args);
        }

        /// <summary>
        /// Applied to each client's reply in turn, so a reply of Cancel=true sets the service's
        /// args to cancel; mismatched types go to the base.
        /// </summary>
        public override void Update(EventArgs args, EventData data)
        {
            CancelEventArgs cancelEventArgs = args as CancelEventArgs;
            CancelEventData cancelEventData = data as CancelEventData;
            if (cancelEventArgs != null && cancelEventData != null)
            {
                cancelEventArgs.Cancel = cancelEventData.Cancel;
            }
            else
            {
                base.Update(args, data);
            }
        }
    }
}
