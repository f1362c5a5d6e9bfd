namespace ALVATRO.Modules.About.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Toolbars
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Modules.About.Resources.Toolbars", typeof(Toolbars).Assembly);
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
        ///   Looks up a localized string similar to shell.
        /// </summary>
        internal static string Shell
        {
            get { return ResourceManager.GetString("Shell", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to dispatcher.
        /// </summary>
        internal static string Dispatcher
        {
            get { return ResourceManager.GetString("Dispatcher", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to menuItems.
        /// </summary>
        internal static string HelpMenuItems
        {
            get { return ResourceManager.GetString("HelpMenuItems", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string HelpMenuTooltip
        {
            get { return ResourceManager.GetString("HelpMenuTooltip", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        internal static string AboutMenuItemHeader
        {
            get { return ResourceManager.GetString("AboutMenuItemHeader", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shows the name, version and copyright of the application.
        /// </summary>
        internal static string AboutMenuItemTooltip
        {
            get { return ResourceManager.GetString("AboutMenuItemTooltip", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to User manual.
        /// </summary>
        internal static string HelpMenuItemHeader
        {
            get { return ResourceManager.GetString("HelpMenuItemHeader", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opens the user manual.
        /// </summary>
        internal static string HelpMenuItemTooltip
        {
            get { return ResourceManager.GetString("HelpMenuItemTooltip", resourceCulture); }
        }
    }
}
