namespace ALVATRO.Framework.Printing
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Framework.Printing.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The local print server or its default print queue could not be opened; printing is not available..
        /// </summary>
        internal static string PrintManagerError
        {
            get { return ResourceManager.GetString("PrintManagerError", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The print manager is not initialized: no local print server is available..
        /// </summary>
        internal static string PrintManagerNotInitialized
        {
            get { return ResourceManager.GetString("PrintManagerNotInitialized", resourceCulture); }
        }
    }
}
