/*
 * Placeholder "{Timestamp}" that expands to the local current time. The time is read each time the
 * parameter is formatted and written in the current culture's default format.
 */
using System;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Mail
{
    public class NowTimestampParameter : ParameterBase
    {
        public override string Name
        {
            get { return "{Timestamp}"; }
            set { throw new NotSupportedException(); }
        }

        protected override object GetValue()
        {
            return DateTime.Now;
        }
    }
}
