using System;

using Timer = System.Timers.Timer;

namespace ALVATRO.ToolPattern.DataExchange.Policies
{
    /// <summary>
    /// A policy that will expire the data after a given time period
    /// </summary>
    public class TimePeriodLifetimeManagementPolicy : ComponentModel.DisposableBase, ILifetimeManagementPolicy
    {
        private TimeSpan period;

        /// <summary>
        /// Event raised when the data has expired.
        /// </summary>
        public event EventHandler<DataExpiredEventArgs> Expired;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="period">The period after which data will expire</param>
        public TimePeriodLifetimeManagementPolicy(TimeSpan period)
        {
            // Must be positive and fit in Int32 milliseconds, or the Timer constructor in Register
            // throws; 30 seconds gives 30000.
            this.period = period;
        }

        /// <summary>
        /// Register the data
        /// </summary>
        /// <param name="name">The unique name for the data</param>
        /// <param name="data">The data</param>
        public void Register(string name, object data)
        {
            // I don't want the timer within this class to be disposable since if it is self disposing before it expires
            // the GC could clean it up on a thread pool operation, thereby not raising the expiry event.
            var timer = new Timer(this.period.TotalMilliseconds);
            // Elapsed runs on a thread-pool thread, so Expired is raised there.
            timer.Elapsed += (s, e) =>
            {
                // AutoReset defaults to true, so stopping and disposing here makes each
                // registration expire only once.
                timer.Stop();
                timer.Dispose();

                // Now we expire the data:
                this.Expire(name);
            };
            // Registering a name twice starts a second timer and raises Expired twice.
            timer.Start();
        }

        /// <summary>
        /// Dispose managed resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        private void Expire(string name)
        {
            this.Expired.Raise(this, new DataExpiredEventArgs(name));
        }
    }
}
