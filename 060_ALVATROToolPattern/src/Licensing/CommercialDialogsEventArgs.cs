namespace ALVATRO.ToolPattern.Licensing
{
    using System;

    /// <summary>
    /// Event for the licensing class to do the commercialDialog stuff when there isn't a license
    /// for a certain component.
    /// </summary>
    internal class CommercialDialogsEventArgs : EventArgs
    {
        /// <summary>
        /// Checkout may be null when the plain checkout failed; a handler may set it to a usable
        /// checkout.
        /// </summary>
        internal CommercialDialogsEventArgs(string feature, string version, string featureDisplayName, ICheckout checkout)
        {
            this.Feature = feature;
            this.Version = version;
            this.FeatureDisplayName = featureDisplayName;
            this.Checkout = checkout;
        }

        internal string Feature
        {
            get;
            private set;
        }

        internal string Version
        {
            get;
            private set;
        }

        internal string FeatureDisplayName
        {
            get;
            private set;
        }

        /// <summary>
        /// The setter stays open because handlers of the commercial dialogs event return their
        /// result through this property.
        /// </summary>
        internal ICheckout Checkout
        {
            get;
            set;
        }
    }
}
