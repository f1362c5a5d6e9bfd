namespace ALVATRO.ToolPattern
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.ToolPattern.Messages", typeof(Messages).Assembly);
                }

                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to The argument '{0}' must not be empty..
        /// </summary>
        internal static string ArgumentEmpty
        {
            get { return ResourceManager.GetString("ArgumentEmpty", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The argument '{0}' must not contain null elements..
        /// </summary>
        internal static string ArgumentHasNullElement
        {
            get { return ResourceManager.GetString("ArgumentHasNullElement", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The argument '{0}' is not of the expected type {1}..
        /// </summary>
        internal static string ArgumentNotExpectedType
        {
            get { return ResourceManager.GetString("ArgumentNotExpectedType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must lie between {0} and {1}..
        /// </summary>
        internal static string ArgumentOutOfRange
        {
            get { return ResourceManager.GetString("ArgumentOutOfRange", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence cannot be activated..
        /// </summary>
        internal static string CannotActivateLicense
        {
            get { return ResourceManager.GetString("CannotActivateLicense", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The component {0} is not initialized..
        /// </summary>
        internal static string ComponentNotInitialized
        {
            get { return ResourceManager.GetString("ComponentNotInitialized", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        internal static string DefaultLogSource
        {
            get { return ResourceManager.GetString("DefaultLogSource", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        internal static string DefaultLoggingConfiguration
        {
            get { return ResourceManager.GetString("DefaultLoggingConfiguration", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ^[^@\s]+@[^@\s]+\.[^@\s]+$.
        /// </summary>
        internal static string EmailFormatValidation
        {
            get { return ResourceManager.GetString("EmailFormatValidation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The notification configuration parameter is empty..
        /// </summary>
        internal static string EmptyConfigurationParameter
        {
            get { return ResourceManager.GetString("EmptyConfigurationParameter", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The type {0} must be an enumeration..
        /// </summary>
        internal static string EnumExpected
        {
            get { return ResourceManager.GetString("EnumExpected", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No method '{0}' taking a sender and event arguments was found on {1}..
        /// </summary>
        internal static string EventHandlerNotFound
        {
            get { return ResourceManager.GetString("EventHandlerNotFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No event '{0}' was found on {1}..
        /// </summary>
        internal static string EventNotFound
        {
            get { return ResourceManager.GetString("EventNotFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No extension matches the extension point..
        /// </summary>
        internal static string ExtensionPointCardinalityMismatch_NoExports
        {
            get { return ResourceManager.GetString("ExtensionPointCardinalityMismatch_NoExports", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Performance logging failed..
        /// </summary>
        internal static string FatalErrorPerformanceLogging
        {
            get { return ResourceManager.GetString("FatalErrorPerformanceLogging", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' was not found..
        /// </summary>
        internal static string FileNotFound
        {
            get { return ResourceManager.GetString("FileNotFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file to send over FTP cannot be read..
        /// </summary>
        internal static string FtpCanNotReadStream
        {
            get { return ResourceManager.GetString("FtpCanNotReadStream", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending the file over FTP failed..
        /// </summary>
        internal static string FtpFileSendingFailed
        {
            get { return ResourceManager.GetString("FtpFileSendingFailed", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A handled exception cannot continue a method that returns a value..
        /// </summary>
        internal static string InvalidOperationException
        {
            get { return ResourceManager.GetString("InvalidOperationException", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The key '{0}' was not found..
        /// </summary>
        internal static string KeyNotFound
        {
            get { return ResourceManager.GetString("KeyNotFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activating the free licence for '{0}' failed (error {1})..
        /// </summary>
        internal static string LMActivateFreeLicenseByWebError
        {
            get { return ResourceManager.GetString("LMActivateFreeLicenseByWebError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The trial licence is already activated..
        /// </summary>
        internal static string LMActivateTrialLicenseAlreadyActivated
        {
            get { return ResourceManager.GetString("LMActivateTrialLicenseAlreadyActivated", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activating the trial licence failed (error {0})..
        /// </summary>
        internal static string LMActivateTrialLicenseError
        {
            get { return ResourceManager.GetString("LMActivateTrialLicenseError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence manager could not be initialized..
        /// </summary>
        internal static string LMBrickAlreadyInitialized
        {
            get { return ResourceManager.GetString("LMBrickAlreadyInitialized", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Checking in the feature '{0}' failed (error {1})..
        /// </summary>
        internal static string LMCheckinFeatureError
        {
            get { return ResourceManager.GetString("LMCheckinFeatureError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Checking out the feature '{0}' version {1} failed (error {2})..
        /// </summary>
        internal static string LMCheckoutFeatureError
        {
            get { return ResourceManager.GetString("LMCheckoutFeatureError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Freeing the licence job failed (error {0})..
        /// </summary>
        internal static string LMFreeJobError
        {
            get { return ResourceManager.GetString("LMFreeJobError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading the connectivity timeout failed (error {0})..
        /// </summary>
        internal static string LMGetCheckConnectivityTimeoutError
        {
            get { return ResourceManager.GetString("LMGetCheckConnectivityTimeoutError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading the customer e-mail address failed..
        /// </summary>
        internal static string LMGetCustomerEmailFromRegistryError
        {
            get { return ResourceManager.GetString("LMGetCustomerEmailFromRegistryError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: {1}.
        /// </summary>
        internal static string LMGetErrorMessage
        {
            get { return ResourceManager.GetString("LMGetErrorMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading the information of the feature '{0}' version {1} failed (error {2})..
        /// </summary>
        internal static string LMGetFeatureInfoError
        {
            get { return ResourceManager.GetString("LMGetFeatureInfoError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading the feature list for '{0}' version {1} failed (error {2})..
        /// </summary>
        internal static string LMGetFeatureListError
        {
            get { return ResourceManager.GetString("LMGetFeatureListError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reading the licence portal address failed..
        /// </summary>
        internal static string LMGetSwLicPortalUriError
        {
            get { return ResourceManager.GetString("LMGetSwLicPortalUriError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starting the licence job failed (error {0})..
        /// </summary>
        internal static string LMInitJobError
        {
            get { return ResourceManager.GetString("LMInitJobError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starting the licence manager failed (error {0})..
        /// </summary>
        internal static string LMLaunchLicenseManagerError
        {
            get { return ResourceManager.GetString("LMLaunchLicenseManagerError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving the customer e-mail address failed..
        /// </summary>
        internal static string LMSetCustomerEmailInRegistryError
        {
            get { return ResourceManager.GetString("LMSetCustomerEmailInRegistryError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting the licence manager language {0} failed..
        /// </summary>
        internal static string LMSetLanguageError
        {
            get { return ResourceManager.GetString("LMSetLanguageError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The logging configuration defines no category..
        /// </summary>
        internal static string LogSourceCategoryError
        {
            get { return ResourceManager.GetString("LogSourceCategoryError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The logging service could not be created..
        /// </summary>
        internal static string LoggingServiceCreationError
        {
            get { return ResourceManager.GetString("LoggingServiceCreationError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The logging service could not be initialized: {0}.
        /// </summary>
        internal static string LoggingServiceInitializationError
        {
            get { return ResourceManager.GetString("LoggingServiceInitializationError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The member '{0}' must be overridden..
        /// </summary>
        internal static string MemberNotOverridden
        {
            get { return ResourceManager.GetString("MemberNotOverridden", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An exception policy for '{0}' is already defined..
        /// </summary>
        internal static string PolicyDuplicationExceptionMessage
        {
            get { return ResourceManager.GetString("PolicyDuplicationExceptionMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No exception policy is defined for '{0}'..
        /// </summary>
        internal static string PolicyNotFoundExceptionMessage
        {
            get { return ResourceManager.GetString("PolicyNotFoundExceptionMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The type '{0}' of the element '{1}' (attribute '{2}') cannot be resolved..
        /// </summary>
        internal static string ResolveTypeError
        {
            get { return ResourceManager.GetString("ResolveTypeError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The e-mail address '{0}' is not valid..
        /// </summary>
        internal static string SmtpAddressWrongFormat
        {
            get { return ResourceManager.GetString("SmtpAddressWrongFormat", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending the e-mail failed..
        /// </summary>
        internal static string SmtpMassegeSendingFailed
        {
            get { return ResourceManager.GetString("SmtpMassegeSendingFailed", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The start-up licence is already checked..
        /// </summary>
        internal static string StartupLicenseChecked
        {
            get { return ResourceManager.GetString("StartupLicenseChecked", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The start-up licence is not checked yet..
        /// </summary>
        internal static string StartupLicenseNotChecked
        {
            get { return ResourceManager.GetString("StartupLicenseNotChecked", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The logging configuration uses a category that is not defined..
        /// </summary>
        internal static string UndefinedCategoryError
        {
            get { return ResourceManager.GetString("UndefinedCategoryError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The FTP notifier configuration has no valid address..
        /// </summary>
        internal static string WrongFtpNotifierConfigurationAddress
        {
            get { return ResourceManager.GetString("WrongFtpNotifierConfigurationAddress", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A recipient of the SMTP notifier configuration is not a valid e-mail address..
        /// </summary>
        internal static string WrongSmtpAddressedNotifierConfigurationRecipeintFormat
        {
            get { return ResourceManager.GetString("WrongSmtpAddressedNotifierConfigurationRecipeintFormat", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SMTP notifier configuration has no recipient..
        /// </summary>
        internal static string WrongSmtpAddressedNotifierConfigurationRecipient
        {
            get { return ResourceManager.GetString("WrongSmtpAddressedNotifierConfigurationRecipient", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SMTP notifier configuration has no valid port..
        /// </summary>
        internal static string WrongSmtpNotifierConfigurationPort
        {
            get { return ResourceManager.GetString("WrongSmtpNotifierConfigurationPort", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SMTP notifier configuration misses a required setting..
        /// </summary>
        internal static string WrongSmtpNotifierConfigurationRequired
        {
            get { return ResourceManager.GetString("WrongSmtpNotifierConfigurationRequired", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The sender of the SMTP notifier configuration is not a valid e-mail address..
        /// </summary>
        internal static string WrongSmtpNotifierConfigurationSenderFormat
        {
            get { return ResourceManager.GetString("WrongSmtpNotifierConfigurationSenderFormat", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SSL setting of the SMTP notifier configuration is not valid..
        /// </summary>
        internal static string WrongSmtpSslFormat
        {
            get { return ResourceManager.GetString("WrongSmtpSslFormat", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration section '{0}' is not defined in '{1}'..
        /// </summary>
        internal static string ConfigurationSectionNotFound
        {
            get { return ResourceManager.GetString("ConfigurationSectionNotFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration section '{0}' is of type '{1}', not '{2}'..
        /// </summary>
        internal static string ConfigurationSectionTypeMismatch
        {
            get { return ResourceManager.GetString("ConfigurationSectionTypeMismatch", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must not be empty or white space..
        /// </summary>
        internal static string NonEmptyStringExpected
        {
            get { return ResourceManager.GetString("NonEmptyStringExpected", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The '{0}' section must contain a 'license' or a 'freeLicense' element..
        /// </summary>
        internal static string LicensingLicenseMissing
        {
            get { return ResourceManager.GetString("LicensingLicenseMissing", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licensing section must not contain both a '{0}' and a '{1}' element..
        /// </summary>
        internal static string LicensingAmbiguousLicense
        {
            get { return ResourceManager.GetString("LicensingAmbiguousLicense", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The module context is already initialized..
        /// </summary>
        internal static string ModuleContextInitialized
        {
            get { return ResourceManager.GetString("ModuleContextInitialized", resourceCulture); }
        }
    }
}
