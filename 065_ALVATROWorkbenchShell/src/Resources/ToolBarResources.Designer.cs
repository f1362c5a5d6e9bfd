namespace ALVATRO.Workbench.Shell.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ToolBarResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Shell.Resources.ToolBarResources", typeof(ToolBarResources).Assembly);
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
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string New
        {
            get { return ResourceManager.GetString("New", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        internal static string Open
        {
            get { return ResourceManager.GetString("Open", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string Save
        {
            get { return ResourceManager.GetString("Save", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string Print
        {
            get { return ResourceManager.GetString("Print", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        internal static string Printing
        {
            get { return ResourceManager.GetString("Printing", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print preview.
        /// </summary>
        internal static string PrintPreview
        {
            get { return ResourceManager.GetString("PrintPreview", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string Import
        {
            get { return ResourceManager.GetString("Import", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        internal static string Export
        {
            get { return ResourceManager.GetString("Export", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        internal static string Undo
        {
            get { return ResourceManager.GetString("Undo", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        internal static string Redo
        {
            get { return ResourceManager.GetString("Redo", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        internal static string Cut
        {
            get { return ResourceManager.GetString("Cut", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string Copy
        {
            get { return ResourceManager.GetString("Copy", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        internal static string Paste
        {
            get { return ResourceManager.GetString("Paste", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string Search
        {
            get { return ResourceManager.GetString("Search", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tools.
        /// </summary>
        internal static string Tools
        {
            get { return ResourceManager.GetString("Tools", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Views.
        /// </summary>
        internal static string Views
        {
            get { return ResourceManager.GetString("Views", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Full screen.
        /// </summary>
        internal static string FullScreen
        {
            get { return ResourceManager.GetString("FullScreen", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string Help
        {
            get { return ResourceManager.GetString("Help", resourceCulture); }
        }
    }
}
