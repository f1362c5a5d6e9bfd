using System;

namespace ALVATRO.ToolPattern.ServiceModel
{
    /// <summary>
    /// Attribute to specify the ServiceContract inactivity timeout
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ServiceInactivityTimeoutAttribute : Attribute
    {
        /// <summary>
        /// Each unit is kept as given and not combined into one span. Readers must add the parts
        /// themselves.
        /// </summary>
        private readonly int days;
        private readonly int hours;
        private readonly int minutes;
        private readonly int seconds;

        /// <summary>
        /// Gets the service inactivity timeout in days
        /// </summary>
        public int Days { get => days; }

        /// <summary>
        /// Gets the service inactivity timeout in hours
        /// </summary>
        public int Hours { get => hours; }

        /// <summary>
        /// Gets the service inactivity timeout in minutes
        /// </summary>
        public int Minutes { get => minutes; }

        /// <summary>
        /// Gets the service inactivity timeout in seconds
        /// </summary>
        public int Seconds { get => seconds; }

        /// <summary>
        /// Initializes a new instance of the ALVATRO.ToolPattern.ServiceModel.ServiceInactivityTimeoutAttribute class with an inactivity timeout.
        /// </summary>
        /// <param name="days">timeout in days</param>
        /// <param name="hours">timeout in hours</param>
        /// <param name="minutes">timeout in minutes</param>
        /// <param name="seconds">timeout in seconds</param>
        public ServiceInactivityTimeoutAttribute(int days, int hours, int minutes, int seconds)
        {
            // Values are not normalised or range-checked. For example, (0, 25, 90, 0) is stored as
            // is, with hours 25 and minutes 90, rather than as 1 day, 2 hours and 30 minutes.
            // Negative values are also accepted.
            this.days = days;
            this.hours = hours;
            this.minutes = minutes;
            this.seconds = seconds;
        }
    }
}
