namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CommercialResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial.CommercialResources", typeof(CommercialResources).Assembly);
                }

                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Licence.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No valid licence of this product was found on this computer..
        /// </summary>
        public static string Message
        {
            get { return ResourceManager.GetString("Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This product runs with a trial licence..
        /// </summary>
        public static string TrialMessage
        {
            get { return ResourceManager.GetString("TrialMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} days remaining..
        /// </summary>
        public static string RemainingMessage
        {
            get { return ResourceManager.GetString("RemainingMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last day remaining..
        /// </summary>
        public static string Remaining1Message
        {
            get { return ResourceManager.GetString("Remaining1Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The feature {0} needs a licence..
        /// </summary>
        public static string FeatureMessage
        {
            get { return ResourceManager.GetString("FeatureMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check again.
        /// </summary>
        public static string Check
        {
            get { return ResourceManager.GetString("Check", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Licence manager....
        /// </summary>
        public static string Activate
        {
            get { return ResourceManager.GetString("Activate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string Continue
        {
            get { return ResourceManager.GetString("Continue", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string Exit
        {
            get { return ResourceManager.GetString("Exit", resourceCulture); }
        }
    }
}
