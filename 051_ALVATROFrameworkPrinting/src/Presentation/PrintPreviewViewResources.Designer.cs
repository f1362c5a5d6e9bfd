namespace ALVATRO.Framework.Printing.Presentation
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PrintPreviewViewResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Framework.Printing.Presentation.PrintPreviewViewResources", typeof(PrintPreviewViewResources).Assembly);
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
        ///   Looks up a localized string similar to Print Preview.
        /// </summary>
        internal static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print....
        /// </summary>
        internal static string Print
        {
            get { return ResourceManager.GetString("Print", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quick Print.
        /// </summary>
        internal static string QuickPrint
        {
            get { return ResourceManager.GetString("QuickPrint", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Page Setup....
        /// </summary>
        internal static string PageSetup
        {
            get { return ResourceManager.GetString("PageSetup", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zoom In.
        /// </summary>
        internal static string ZoomIn
        {
            get { return ResourceManager.GetString("ZoomIn", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zoom Out.
        /// </summary>
        internal static string ZoomOut
        {
            get { return ResourceManager.GetString("ZoomOut", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to First Page.
        /// </summary>
        internal static string FirstPage
        {
            get { return ResourceManager.GetString("FirstPage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Previous Page.
        /// </summary>
        internal static string PreviousPage
        {
            get { return ResourceManager.GetString("PreviousPage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next Page.
        /// </summary>
        internal static string NextPage
        {
            get { return ResourceManager.GetString("NextPage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last Page.
        /// </summary>
        internal static string LastPage
        {
            get { return ResourceManager.GetString("LastPage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Page.
        /// </summary>
        internal static string Page
        {
            get { return ResourceManager.GetString("Page", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to of.
        /// </summary>
        internal static string Of
        {
            get { return ResourceManager.GetString("Of", resourceCulture); }
        }
    }
}
