namespace ALVATRO.GraphicalToolbox.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TroubleshootingWizardResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.GraphicalToolbox.Resources.TroubleshootingWizardResources", typeof(TroubleshootingWizardResources).Assembly);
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
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error
        {
            get { return ResourceManager.GetString("Error", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The troubleshooting wizard could not be run..
        /// </summary>
        internal static string ErrorRunningTroubleshootingWizard
        {
            get { return ResourceManager.GetString("ErrorRunningTroubleshootingWizard", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The troubleshooting wizard failed while handling this error: {0}.
        /// </summary>
        internal static string ErrorRunningTroubleshootingWizardDetails
        {
            get { return ResourceManager.GetString("ErrorRunningTroubleshootingWizardDetails", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An unexpected error occurred.
        /// </summary>
        internal static string ErrorMessageBoxHeader
        {
            get { return ResourceManager.GetString("ErrorMessageBoxHeader", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application has run into an unexpected error. You can send a troubleshooting report with the app.
        /// </summary>
        internal static string ErrorMessageBoxMessage
        {
            get { return ResourceManager.GetString("ErrorMessageBoxMessage", resourceCulture); }
        }
    }
}
