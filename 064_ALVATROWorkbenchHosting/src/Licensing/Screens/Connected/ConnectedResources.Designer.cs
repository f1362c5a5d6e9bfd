namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Connected
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ConnectedResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Hosting.Licensing.Screens.Connected.ConnectedResources", typeof(ConnectedResources).Assembly);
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
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licensing server cannot be reached. Try again online, or register with the licence manager of th.
        /// </summary>
        public static string Message
        {
            get { return ResourceManager.GetString("Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Try again online.
        /// </summary>
        public static string Online
        {
            get { return ResourceManager.GetString("Online", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Licence manager....
        /// </summary>
        public static string Offline
        {
            get { return ResourceManager.GetString("Offline", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", resourceCulture); }
        }
    }
}
