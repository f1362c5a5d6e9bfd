using System;
using ALVATRO.ToolPattern.Licensing;

namespace ALVATRO.Workbench.Activation
{
    internal interface IChecker
    {
        string ReferenceSite { get; }
        void SaveActivationKey(string activationKey);
        /// <summary>
        /// Reports the trial state and fills in the remaining time.
        /// </summary>
        TrialState Check(out TimeSpan remaining);
    }

    internal enum TrialState
    {
        Ok = 0,
        TrialPeriodExpired = 1,
        AwaitingActivationKey = 2
    }

    /// <summary>
    /// The trial state of the product from the licence library: the product's startup feature (licensing section)
    /// checked out now. No licence gives no time; an activation key goes to the licence manager, and the state waits
    /// for it until a checkout succeeds.
    /// </summary>
    internal class Checker : IChecker
    {
        private bool awaitingActivationKey;

        /// <summary>
        /// The licensing site where an activation key is requested (from the licence library; none without it).
        /// </summary>
        public string ReferenceSite
        {
            get { return License.AccountCreationUrl; }
        }

        /// <summary>
        /// Hands the key to the licence manager, which activates the product with it.
        /// </summary>
        public void SaveActivationKey(string activationKey)
        {
            ALVATRO.ToolPattern.Requires.NotNullOrEmpty(activationKey, "activationKey");

            this.awaitingActivationKey = true;
            License.LaunchLicenseManager(null, activationKey);
        }

        public TrialState Check(out TimeSpan remaining)
        {
            var license = LicenseSetting.Configuration.License;
            ICheckout checkout = null;
            bool checkedOut;
            try
            {
                checkedOut = License.Checkout(license.FeatureName, license.FeatureVersion, out checkout);
            }
            catch (InvalidOperationException)
            {
                // No startup licence: nothing is checked out.
                checkedOut = false;
            }

            if (!checkedOut || checkout == null)
            {
                remaining = TimeSpan.Zero;
                return this.awaitingActivationKey ? TrialState.AwaitingActivationKey : TrialState.TrialPeriodExpired;
            }

            using (checkout)
            {
                this.awaitingActivationKey = false;

                // A licence that neither is a trial nor expires has no end.
                if (!checkout.IsTrialLicense && !checkout.IsExpiringLicense)
                {
                    remaining = TimeSpan.MaxValue;
                    return TrialState.Ok;
                }

                remaining = TimeSpan.FromDays(checkout.ExpirationInDays);
                return remaining > TimeSpan.Zero ? TrialState.Ok : TrialState.TrialPeriodExpired;
            }
        }
    }
}
