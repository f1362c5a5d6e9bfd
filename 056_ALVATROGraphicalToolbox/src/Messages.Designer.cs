namespace ALVATRO.GraphicalToolbox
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.GraphicalToolbox.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The property {0} is read-only..
        /// </summary>
        internal static string Error_ReadOnlyProperty
        {
            get { return ResourceManager.GetString("Error_ReadOnlyProperty", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The {0} property is not set..
        /// </summary>
        internal static string Error_SourceControlNotSet
        {
            get { return ResourceManager.GetString("Error_SourceControlNotSet", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An item cannot be its own parent..
        /// </summary>
        internal static string TreeViewItemParentError
        {
            get { return ResourceManager.GetString("TreeViewItemParentError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An item cannot be placed below itself or below one of its own items..
        /// </summary>
        internal static string TreeViewItemParentPathError
        {
            get { return ResourceManager.GetString("TreeViewItemParentPathError", resourceCulture); }
        }
    }
}
