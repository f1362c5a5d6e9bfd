namespace ALVATRO.Workbench.Hosting.Licensing
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Dialogs
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Hosting.Licensing.Dialogs", typeof(Dialogs).Assembly);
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
        public static string ChangedTitle
        {
            get { return ResourceManager.GetString("ChangedTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence has changed.
        /// </summary>
        public static string ChangedCaption1
        {
            get { return ResourceManager.GetString("ChangedCaption1", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence of this product has changed on this computer. Save your work: the program will close in .
        /// </summary>
        public static string ChangedMessage1
        {
            get { return ResourceManager.GetString("ChangedMessage1", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program closes.
        /// </summary>
        public static string ChangedCaption2
        {
            get { return ResourceManager.GetString("ChangedCaption2", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence of this product has changed. The program closes now..
        /// </summary>
        public static string ChangedMessage2
        {
            get { return ResourceManager.GetString("ChangedMessage2", resourceCulture); }
        }
    }
}
