namespace ALVATRO.Framework.Presentation.Docking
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Framework.Presentation.Docking.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The region behavior "{0}" cannot be attached to a region of type {1}..
        /// </summary>
        internal static string Error_IncompatibleRegionBehaviorAttaching
        {
            get { return ResourceManager.GetString("Error_IncompatibleRegionBehaviorAttaching", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The docking state {0} is not allowed by the docking options {1}..
        /// </summary>
        internal static string Error_InvalidDockingState
        {
            get { return ResourceManager.GetString("Error_InvalidDockingState", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The view has no docking metadata: every view of a docking region must declare how it docks..
        /// </summary>
        internal static string Error_MissingMetadata
        {
            get { return ResourceManager.GetString("Error_MissingMetadata", resourceCulture); }
        }
    }
}
