namespace ALVATRO.Framework.Printing.Presentation
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PageSetupViewResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Framework.Printing.Presentation.PageSetupViewResources", typeof(PageSetupViewResources).Assembly);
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
        ///   Looks up a localized string similar to Page Setup.
        /// </summary>
        internal static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paper size (mm).
        /// </summary>
        internal static string PaperSize
        {
            get { return ResourceManager.GetString("PaperSize", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Width:.
        /// </summary>
        internal static string PageWidth
        {
            get { return ResourceManager.GetString("PageWidth", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height:.
        /// </summary>
        internal static string PageHeight
        {
            get { return ResourceManager.GetString("PageHeight", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Margins (mm).
        /// </summary>
        internal static string Margins
        {
            get { return ResourceManager.GetString("Margins", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left:.
        /// </summary>
        internal static string MarginLeft
        {
            get { return ResourceManager.GetString("MarginLeft", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top:.
        /// </summary>
        internal static string MarginTop
        {
            get { return ResourceManager.GetString("MarginTop", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right:.
        /// </summary>
        internal static string MarginRight
        {
            get { return ResourceManager.GetString("MarginRight", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bottom:.
        /// </summary>
        internal static string MarginBottom
        {
            get { return ResourceManager.GetString("MarginBottom", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scale to fit the page.
        /// </summary>
        internal static string ScaleFit
        {
            get { return ResourceManager.GetString("ScaleFit", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string Ok
        {
            get { return ResourceManager.GetString("Ok", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Cancel
        {
            get { return ResourceManager.GetString("Cancel", resourceCulture); }
        }
    }
}
