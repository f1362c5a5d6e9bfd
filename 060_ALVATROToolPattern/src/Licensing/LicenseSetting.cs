namespace ALVATRO.ToolPattern.Licensing
{
    using System;
    using System.Configuration;
    using System.Globalization;

    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Licensing.Configuration;

    /// <summary>
    /// Licensing settings of the application, read from the required "licensing" section of the
    /// application configuration, and the commercial dialogs hook.
    /// </summary>
    public static class LicenseSetting
    {
        /// <summary>
        /// Event topic under which the application publishes its exit; the licensing releases its
        /// checkouts when the topic is raised.
        /// </summary>
        public const string Identifier = "http://zallanex-electric.com/workbench/licensing/exiting";

        private const string SectionName = "licensing";

        private static readonly object sync = new object();
        private static LicensingConfigurationSection configuration;

        /// <summary>
        /// Raised when a feature checkout needs the commercial dialogs (no licence or a trial
        /// licence); a handler may put a usable checkout in the arguments.
        /// </summary>
        internal static event EventHandler<CommercialDialogsEventArgs> CommercialDialogs;

        /// <summary>
        /// Gets the "licensing" section. The section is required and must hold one licence
        /// element; otherwise <see cref="ConfigurationErrorsException"/> is thrown.
        /// </summary>
        public static LicensingConfigurationSection Configuration
        {
            get
            {
                // A failed read is not remembered, so every access reports the error again.
                if (configuration == null)
                {
                    lock (sync)
                    {
                        if (configuration == null)
                        {
                            LicensingConfigurationSection section = ApplicationConfigurationAccessor.Current.GetSection<LicensingConfigurationSection>(SectionName, true);
                            if (section.License == null)
                            {
                                throw new ConfigurationErrorsException(string.Format(CultureInfo.CurrentCulture, Messages.LicensingLicenseMissing, SectionName), section.ElementInformation.Source, section.ElementInformation.LineNumber);
                            }

                            configuration = section;
                        }
                    }
                }

                return configuration;
            }
        }

        /// <summary>
        /// Gets the licence type given by the licence element: <see cref="Licensing.LicenseType.Free"/>
        /// for "freeLicense", <see cref="Licensing.LicenseType.Commercial"/> for "license".
        /// </summary>
        public static LicenseType LicenseType
        {
            get
            {
                LicenseConfigurationElement license = Configuration.License;
                if (license is FreeLicenseConfigurationElement)
                {
                    return LicenseType.Free;
                }

                return license != null ? LicenseType.Commercial : LicenseType.None;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the licence element allows a trial.
        /// </summary>
        public static bool AllowTrial
        {
            get
            {
                LicenseConfigurationElement license = Configuration.License;
                return license != null && license.AllowTrial;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the registration of a free licence may be skipped;
        /// <c>false</c> for any other licence.
        /// </summary>
        public static bool OptionalRegistration
        {
            get
            {
                FreeLicenseConfigurationElement license = Configuration.License as FreeLicenseConfigurationElement;
                return license != null && license.OptionalRegistration;
            }
        }

        /// <summary>
        /// Raises <see cref="CommercialDialogs"/>. Handlers run in turn on the same arguments, so
        /// the last one to set the checkout decides.
        /// </summary>
        internal static void OnCommercialDialogs(CommercialDialogsEventArgs e)
        {
            Requires.NotNull(e, "e");

            EventHandler<CommercialDialogsEventArgs> handler = CommercialDialogs;
            if (handler != null)
            {
                handler(null, e);
            }
        }
    }
}
