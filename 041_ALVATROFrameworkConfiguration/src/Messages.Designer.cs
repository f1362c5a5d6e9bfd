namespace ALVATRO.Framework.Configuration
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Framework.Configuration.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The configuration section "{0}" is badly formatted: a type or an assembly it names cannot be loaded..
        /// </summary>
        internal static string BadFormattedSection
        {
            get { return ResourceManager.GetString("BadFormattedSection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access to the configuration file "{0}" is denied..
        /// </summary>
        internal static string ConfigFileAccessDenied
        {
            get { return ResourceManager.GetString("ConfigFileAccessDenied", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration section "{0}" was not read through the configuration service..
        /// </summary>
        internal static string ExternalSection
        {
            get { return ResourceManager.GetString("ExternalSection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration file "{0}" is read-only..
        /// </summary>
        internal static string ReadOnlyConfigFile
        {
            get { return ResourceManager.GetString("ReadOnlyConfigFile", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration section "{0}" already exists..
        /// </summary>
        internal static string SectionAlreadyExists
        {
            get { return ResourceManager.GetString("SectionAlreadyExists", resourceCulture); }
        }
    }
}
