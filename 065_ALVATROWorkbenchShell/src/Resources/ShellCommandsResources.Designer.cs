namespace ALVATRO.Workbench.Shell.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ShellCommandsResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Shell.Resources.ShellCommandsResources", typeof(ShellCommandsResources).Assembly);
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
        ///   Looks up a localized string similar to Full screen.
        /// </summary>
        internal static string ToggleModeCommandName
        {
            get { return ResourceManager.GetString("ToggleModeCommandName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to F11.
        /// </summary>
        internal static string ToggleModeCommandShortcut
        {
            get { return ResourceManager.GetString("ToggleModeCommandShortcut", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Return from full screen.
        /// </summary>
        internal static string ReturnFromFullScreenCommandName
        {
            get { return ResourceManager.GetString("ReturnFromFullScreenCommandName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Escape.
        /// </summary>
        internal static string ReturnFromFullScreenCommandShortcut
        {
            get { return ResourceManager.GetString("ReturnFromFullScreenCommandShortcut", resourceCulture); }
        }
    }
}
