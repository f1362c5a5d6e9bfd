namespace ALVATRO.ToolPattern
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.ToolPattern.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The data token is already fetching its data..
        /// </summary>
        internal static string DataTokenFetchError
        {
            get { return ResourceManager.GetString("DataTokenFetchError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data callback of the data token failed..
        /// </summary>
        internal static string DataCallbackError
        {
            get { return ResourceManager.GetString("DataCallbackError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The type {0} has no property named {1}..
        /// </summary>
        internal static string PropertyNotFound
        {
            get { return ResourceManager.GetString("PropertyNotFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The region does not exist..
        /// </summary>
        internal static string RegionNotExist
        {
            get { return ResourceManager.GetString("RegionNotExist", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The page width and height must be greater than zero..
        /// </summary>
        internal static string InvalidPageSize
        {
            get { return ResourceManager.GetString("InvalidPageSize", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The page size must hold the margins..
        /// </summary>
        internal static string InvalidPageSizeMargin
        {
            get { return ResourceManager.GetString("InvalidPageSizeMargin", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The margins must not be negative..
        /// </summary>
        internal static string InvalidMargin
        {
            get { return ResourceManager.GetString("InvalidMargin", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The margins must leave a printable area inside the page..
        /// </summary>
        internal static string InvalidMarginPageSize
        {
            get { return ResourceManager.GetString("InvalidMarginPageSize", resourceCulture); }
        }
    }
}
