namespace ALVATRO.Workbench.Activation.Screens.Activate
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ActivateResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Activation.Screens.Activate.ActivateResources", typeof(ActivateResources).Assembly);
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
        ///   Looks up a localized string similar to Enter the activation key you received..
        /// </summary>
        public static string Message
        {
            get { return ResourceManager.GetString("Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name:.
        /// </summary>
        public static string User
        {
            get { return ResourceManager.GetString("User", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Organization:.
        /// </summary>
        public static string Organization
        {
            get { return ResourceManager.GetString("Organization", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activation key:.
        /// </summary>
        public static string Serial
        {
            get { return ResourceManager.GetString("Serial", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Activate.
        /// </summary>
        public static string Activate
        {
            get { return ResourceManager.GetString("Activate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Request a key....
        /// </summary>
        public static string Request
        {
            get { return ResourceManager.GetString("Request", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The product could not be activated with this key..
        /// </summary>
        public static string FailedMessage
        {
            get { return ResourceManager.GetString("FailedMessage", resourceCulture); }
        }
    }
}
