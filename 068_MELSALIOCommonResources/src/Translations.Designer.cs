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

        /// <summary>
        ///   Looks up a localized string similar to Error during initialization..
        /// </summary>
        public static string ERROR_AT_INITIALIZATION
        {
            get { return ResourceManager.GetString("ERROR_AT_INITIALIZATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while starting..
        /// </summary>
        public static string ERROR_AT_START
        {
            get { return ResourceManager.GetString("ERROR_AT_START", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while stopping..
        /// </summary>
        public static string ERROR_AT_STOP
        {
            get { return ResourceManager.GetString("ERROR_AT_STOP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while creating a new project..
        /// </summary>
        public static string ERROR_AT_NEW
        {
            get { return ResourceManager.GetString("ERROR_AT_NEW", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while opening the file..
        /// </summary>
        public static string ERROR_AT_OPEN
        {
            get { return ResourceManager.GetString("ERROR_AT_OPEN", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while saving..
        /// </summary>
        public static string ERROR_AT_SAVE
        {
            get { return ResourceManager.GetString("ERROR_AT_SAVE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while converting the project..
        /// </summary>
        public static string ERROR_AT_CONVERSION
        {
            get { return ResourceManager.GetString("ERROR_AT_CONVERSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while checking..
        /// </summary>
        public static string ERROR_AT_CHECK
        {
            get { return ResourceManager.GetString("ERROR_AT_CHECK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error during generation..
        /// </summary>
        public static string ERROR_AT_GENERATION
        {
            get { return ResourceManager.GetString("ERROR_AT_GENERATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while changing screen..
        /// </summary>
        public static string ERROR_AT_SCREEN_CHANGE
        {
            get { return ResourceManager.GetString("ERROR_AT_SCREEN_CHANGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while exiting..
        /// </summary>
        public static string ERROR_AT_EXIT
        {
            get { return ResourceManager.GetString("ERROR_AT_EXIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while configuring Unity Pro..
        /// </summary>
        public static string ERROR_AT_UNITY_CONFIGURATION
        {
            get { return ResourceManager.GetString("ERROR_AT_UNITY_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No serializer is defined for this file..
        /// </summary>
        public static string ERROR_NO_SERIALIZER_DEFINED
        {
            get { return ResourceManager.GetString("ERROR_NO_SERIALIZER_DEFINED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file cannot be read..
        /// </summary>
        public static string ERROR_CANNOT_DESERIALIZE
        {
            get { return ResourceManager.GetString("ERROR_CANNOT_DESERIALIZE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file cannot be written..
        /// </summary>
        public static string ERROR_CANNOT_SERIALIZE
        {
            get { return ResourceManager.GetString("ERROR_CANNOT_SERIALIZE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to File not found..
        /// </summary>
        public static string ERROR_FILE_NOT_FOUND
        {
            get { return ResourceManager.GetString("ERROR_FILE_NOT_FOUND", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file version is too high..
        /// </summary>
        public static string ERROR_FILE_VERSION_TOO_HIGH
        {
            get { return ResourceManager.GetString("ERROR_FILE_VERSION_TOO_HIGH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file version is too low..
        /// </summary>
        public static string ERROR_FILE_VERSION_TOO_LOW
        {
            get { return ResourceManager.GetString("ERROR_FILE_VERSION_TOO_LOW", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to create a new Unity Pro project..
        /// </summary>
        public static string ERROR_ID_UNITY_CANNOT_CREATE_PROJECT
        {
            get { return ResourceManager.GetString("ERROR_ID_UNITY_CANNOT_CREATE_PROJECT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unity Pro could not carry out the operation..
        /// </summary>
        public static string COMPONENT_FORCED_TO_QUIT
        {
            get { return ResourceManager.GetString("COMPONENT_FORCED_TO_QUIT", resourceCulture); }
        }
    }
}
