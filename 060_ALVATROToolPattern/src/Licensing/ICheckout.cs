namespace ALVATRO.ToolPattern.Licensing
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Specifies checkout request result.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum CheckoutResult
    {
        /// <summary>Request failed.</summary>
        Failure = 0,

        /// <summary>Request succeeded.</summary>
        Success = 1,

        /// <summary>Request failed due to trial error occured.</summary>
        TrialError = 2,

        /// <summary>Request failed due to virtual machine error occured.</summary>
        TrialVMError = 3,

        /// <summary>No checkout was requested: there is no status to report.</summary>
        None = 4,

        /// <summary>A checkout is held but it is no full licence (a trial).</summary>
        NoLicense = 5,
    }

    /// <summary>
    /// Defines functionality implemented by a licensing artifactt.
    /// </summary>
    public interface ICheckout : IDisposable
    {
        /// <summary>Gets the feature name.</summary>
        /// <value>The feature name.</value>
        string FeatureName { get; }

        /// <summary>Gets the feature version.</summary>
        /// <value>The feature version.</value>
        string FeatureVersion { get; }

        /// <summary>Gets the product name.</summary>
        /// <value>The product name.</value>
        string ProductName { get; }

        /// <summary>Gets the product version.</summary>
        /// <value>The product version.</value>
        string ProductVersion { get; }

        /// <summary>
        /// License-kind flags are separate booleans and are independent of the LicenseType
        /// enumeration.
        /// </summary>
        bool IsDetachedLicense { get; }

        bool IsExpiringLicense { get; }

        bool IsFloatingLicense { get; }

        bool IsFreeLicense { get; }

        bool IsTrialLicense { get; }

        /// <summary>
        /// Dates are exposed as strings, so their format is set by the implementation. Parse them
        /// with that in mind.
        /// </summary>
        string ExpirationDate { get; }

        string IssueDate { get; }

        string StartDate { get; }

        /// <summary>
        /// Unsigned, so this value cannot report a negative number of days.
        /// </summary>
        uint ExpirationInDays { get; }

        /// <summary>
        /// Raised by the implementation when the checkout is broken.
        /// </summary>
        event EventHandler Broken;
    }

    /// <summary>
    /// Specifies license type.
    /// </summary>
    public enum LicenseType
    {
        /// <summary>
        /// Zero is the default value of an uninitialized field of this type.
        /// </summary>
        None = 0,

        Free = 1,

        Commercial = 2
    }
}
