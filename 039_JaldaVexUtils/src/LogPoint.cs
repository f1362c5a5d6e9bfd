/*
 * Holds a message plus the time it was created.
 */
using System;

namespace JaldaVex.Utils
{
    public class LogPoint
    {
        public string Message { get; set; }
        public DateTime time { get; set; }
        public LogPoint(string message)
        {
            Message = message;
            // Local time, not UTC; both properties stay settable afterwards.
            time = DateTime.Now;
        }
    }
}
