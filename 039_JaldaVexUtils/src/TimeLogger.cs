using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace JaldaVex.Utils
{
    /// <summary>
    /// Records time between points and generates a report with the durations (since origin) 
    /// </summary>
    public class TimeLogger
    {
        private static List<LogPoint> logPoints;
        private static DateTime origin;

        /// <summary>
        /// Indicates that logging began
        /// </summary>
        private static bool initialized;

        private static string initialMessage;

        static TimeLogger()
        {
            logPoints = new List<LogPoint>();
            SetOrigin("TimeLogger static initializer"); 
            // The default above leaves the one call of SetOrigin to the user.
            initialized = false;
        }

        /// <summary>
        /// Set the initial point representing the starting point
        /// </summary>
        /// <param name="message"></param>
        public static void SetOrigin(string message)
        {
            // The first outside call is taken; any later call throws. Origin stays the process
            // start time.
            if (initialized) { throw new Exception("Cannot call SetOrigin again"); }
            // Origin is the process start, not the moment of this call.
            origin = Process.GetCurrentProcess().StartTime;
            initialized = true;
            initialMessage = message;
        }

        /// <summary>
        /// Log the point with a message
        /// </summary>
        /// <param name="message"></param>
        public static void AddMeasure(string message)
        {
            logPoints.Add(new LogPoint(message));
        }

        /// <summary>
        /// Dump the log points to a stringbuilder starting with the origin
        /// and dumping each point with the time since origin and the message 
        /// </summary>
        /// <param name="sb"></param>
        public static void Dump(StringBuilder sb)
        {
            // Appends to the caller's builder without clearing it; with no points only the header
            // line is written.
            sb.Append("\nStarted measurements at ").Append(origin.ToString("yyy-MM-dd HH:mm:ss.ff")).Append(" : ").Append(initialMessage).Append("\n");
            foreach (LogPoint lp in logPoints)
            {
                sb.Append("After: ");
                // Uses process start time as origin, so each offset includes runtime startup
                // before this class loaded; a LogPoint time earlier than origin gives a negative
                // span.
                TimeSpan diff = lp.time.Subtract(origin);
                sb.Append(diff.ToString()).Append(": ");
                sb.Append(lp.Message).Append("\n");
            }
        }

        public static void Clear()
        {
            // Keeps origin and message, so later points are still measured from process start.
            logPoints = new List<LogPoint>();
        }
    }
}
