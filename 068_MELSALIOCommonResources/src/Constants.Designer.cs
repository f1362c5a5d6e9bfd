namespace MELSALIO.Common.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Constants
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MELSALIO.Common.Resources.Constants", typeof(Constants).Assembly);
                }

                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resources.
        /// </summary>
        public static string RESOURCE_PATH
        {
            get { return ResourceManager.GetString("RESOURCE_PATH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to .xml.
        /// </summary>
        public static string XML_EXTENSION
        {
            get { return ResourceManager.GetString("XML_EXTENSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to .xlsx.
        /// </summary>
        public static string XLSX_EXTENSION
        {
            get { return ResourceManager.GetString("XLSX_EXTENSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSxBuilder.
        /// </summary>
        public static string PSxBuilder_MODULE_NAME
        {
            get { return ResourceManager.GetString("PSxBuilder_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Converter.
        /// </summary>
        public static string Converter_MODULE_NAME
        {
            get { return ResourceManager.GetString("Converter_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quotation.
        /// </summary>
        public static string Quotation_MODULE_NAME
        {
            get { return ResourceManager.GetString("Quotation_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectInformation.
        /// </summary>
        public static string ProjectInformation_MODULE_NAME
        {
            get { return ResourceManager.GetString("ProjectInformation_MODULE_NAME", resourceCulture); }
        }
    }
}
