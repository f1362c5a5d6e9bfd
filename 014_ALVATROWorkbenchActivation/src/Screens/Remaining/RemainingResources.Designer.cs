namespace ALVATRO.Workbench.Activation.Screens.Remaining
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class RemainingResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Activation.Screens.Remaining.RemainingResources", typeof(RemainingResources).Assembly);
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
        ///   Looks up a localized string similar to Trial version.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This product runs as a trial version..
        /// </summary>
        public static string Message
        {
            get { return ResourceManager.GetString("Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} days of the trial period remain..
        /// </summary>
        public static string RemainingMessage
        {
            get { return ResourceManager.GetString("RemainingMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The trial period has ended..
        /// </summary>
        public static string ExpiredMessage
        {
            get { return ResourceManager.GetString("ExpiredMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activate....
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
    }
}
