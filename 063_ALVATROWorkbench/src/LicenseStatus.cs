using System;

using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.Workbench {

    /// <summary>
    /// Represents the product license status.
    /// </summary>
    public class LicenseStatus : PropertyChangedBase {

        /// <summary>
        /// Gets the license status.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Design")]
        public static readonly LicenseStatus Current = new LicenseStatus();

        /// <summary>
        /// Remaining and the derived expiration date are kept in separate fields so the date is
        /// fixed when the remaining time is set.
        /// </summary>
        private TimeSpan? remaining;
        private DateTime? expiration;

        /// <summary>
        /// Gets or sets the expiration in time remaining.
        /// </summary>
        public TimeSpan? Remaining {
            get => this.remaining;
            set {
                this.remaining = value;
                // The date is computed from local time at assignment, e.g. setting 2 days at noon
                // gives noon two days later; it does not move as time passes, and null clears it.
                this.ExpirationDate = this.remaining == null ? default(DateTime?) : DateTime.Now.Add(this.remaining.Value);
                // ExpirationDate raises its own change notification before Remaining does.
                this.OnPropertyChanged(nameof(this.Remaining));
            }
        }

        /// <summary>
        /// Gets the expiration date.
        /// </summary>
        public DateTime? ExpirationDate {
            get => this.expiration;
            private set {
                this.expiration = value;
                this.OnPropertyChanged(nameof(this.ExpirationDate));
            }
        }

        private LicenseStatus() {
        }
    }
}
