namespace ALVATRO.Framework.Resources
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Framework.Resources.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The resource key "{0}" is already provided by another resource provider..
        /// </summary>
        internal static string ServiceError_DuplicateProviderKey
        {
            get { return ResourceManager.GetString("ServiceError_DuplicateProviderKey", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No resource provider provides the resource key "{0}"..
        /// </summary>
        internal static string ServiceError_ProviderKeyNotFound
        {
            get { return ResourceManager.GetString("ServiceError_ProviderKeyNotFound", resourceCulture); }
        }
    }
}
