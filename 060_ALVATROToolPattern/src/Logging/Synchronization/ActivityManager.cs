/*
 * Supplies ordering and correlation values for log records: a sequence id built from the clock and
 * a process-wide counter, and an activity id kept in the logical call context so it follows the
 * logical flow of calls.
 */
namespace ALVATRO.ToolPattern.Logging.Synchronization
{
    using System;
    using System.Runtime.Remoting.Messaging;
    using System.Security.Permissions;
    using System.Threading;

    public static class ActivityManager
    {
        private const string ACTIVITY_ID = "ALVATRO.ToolPattern.Logging.ActivityId";

        private static int counter;

        public static long GetSequenceId()
        {
            // Only the low 16 bits of the counter are kept, so they repeat every 65536 calls; a
            // counter of 65537, for example, contributes 1, and the shifted clock ticks fill the
            // bits above.
            long next = Interlocked.Increment(ref counter) & 0xffff;
            long sequenceId = (DateTime.UtcNow.Ticks << 16) | next;
            // The mask applies to the value returned by the interlocked increment, so the shared
            // counter is only written atomically.

            return sequenceId;
        }

        [SecurityPermission(SecurityAction.Demand)]
        public static string GetActivityId()
        {
            // Returns an empty string when no activity id was set, and also after ClearActivityId.
            object activityId = CallContext.LogicalGetData(ACTIVITY_ID);
            if (activityId == null)
            {
                return string.Empty;
            }
            return activityId.ToString();
        }

        [SecurityPermission(SecurityAction.Demand)]
        public static void SetActivityId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                // Null or empty input becomes the text of Guid.Empty, so this method never stores
                // an empty value.
                id = Guid.Empty.ToString();
            }
            CallContext.LogicalSetData(ACTIVITY_ID, id);
        }

        [SecurityPermission(SecurityAction.Demand)]
        public static void SetNewActivityId()
        {
            CallContext.LogicalSetData(ACTIVITY_ID, Guid.NewGuid().ToString());
        }

        [SecurityPermission(SecurityAction.Demand)]
        public static void ClearActivityId()
        {
            CallContext.LogicalSetData(ACTIVITY_ID, string.Empty);
        }
    }
}
