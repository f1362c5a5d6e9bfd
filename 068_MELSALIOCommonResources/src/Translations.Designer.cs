namespace MELSALIO.Common.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Translations
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MELSALIO.Common.Resources.Translations", typeof(Translations).Assembly);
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
        ///   Looks up a localized string similar to No error during 'New Action'.
        /// </summary>
        public static string NEW_OK_MESSAGE
        {
            get { return ResourceManager.GetString("NEW_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'New Action'.
        /// </summary>
        public static string NEW_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("NEW_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Load Action'.
        /// </summary>
        public static string LOAD_OK_MESSAGE
        {
            get { return ResourceManager.GetString("LOAD_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Load Action'.
        /// </summary>
        public static string LOAD_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("LOAD_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Save Action'.
        /// </summary>
        public static string SAVE_OK_MESSAGE
        {
            get { return ResourceManager.GetString("SAVE_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Save Action'.
        /// </summary>
        public static string SAVE_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SAVE_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Close action'.
        /// </summary>
        public static string CLOSE_OK_MESSAGE
        {
            get { return ResourceManager.GetString("CLOSE_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Check action'.
        /// </summary>
        public static string CHECK_OK_MESSAGE
        {
            get { return ResourceManager.GetString("CHECK_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Check action'.
        /// </summary>
        public static string CHECK_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("CHECK_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during configuration generation process..
        /// </summary>
        public static string GENERATION_OK_MESSAGE
        {
            get { return ResourceManager.GetString("GENERATION_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during configuration generation process..
        /// </summary>
        public static string GENERATION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("GENERATION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during conversion process..
        /// </summary>
        public static string CONVERSION_OK_MESSAGE
        {
            get { return ResourceManager.GetString("CONVERSION_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during conversion. Conversion process stopped..
        /// </summary>
        public static string CONVERSION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("CONVERSION_ERROR_MESSAGE", resourceCulture); }
        }
    }
}
