namespace ALVATRO.Workbench.Hosting.Licensing.Screens.Free
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class FreeResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.Workbench.Hosting.Licensing.Screens.Free.FreeResources", typeof(FreeResources).Assembly);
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
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This free product must be registered before use..
        /// </summary>
        public static string Message
        {
            get { return ResourceManager.GetString("Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This product runs with a trial licence..
        /// </summary>
        public static string TrialMessage
        {
            get { return ResourceManager.GetString("TrialMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} days remaining..
        /// </summary>
        public static string RemainingMessage
        {
            get { return ResourceManager.GetString("RemainingMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last day remaining..
        /// </summary>
        public static string Remaining1Message
        {
            get { return ResourceManager.GetString("Remaining1Message", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail address:.
        /// </summary>
        public static string Email
        {
            get { return ResourceManager.GetString("Email", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Register online....
        /// </summary>
        public static string Register
        {
            get { return ResourceManager.GetString("Register", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Register.
        /// </summary>
        public static string ActivateByEmail
        {
            get { return ResourceManager.GetString("ActivateByEmail", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Licence manager....
        /// </summary>
        public static string Activate
        {
            get { return ResourceManager.GetString("Activate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create an account....
        /// </summary>
        public static string CreateAccount
        {
            get { return ResourceManager.GetString("CreateAccount", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check again.
        /// </summary>
        public static string Check
        {
            get { return ResourceManager.GetString("Check", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string Continue
        {
            get { return ResourceManager.GetString("Continue", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do not ask again.
        /// </summary>
        public static string SkipForever
        {
            get { return ResourceManager.GetString("SkipForever", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exit.
        /// </summary>
        public static string Exit
        {
            get { return ResourceManager.GetString("Exit", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string SucceededTitle
        {
            get { return ResourceManager.GetString("SucceededTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration succeeded.
        /// </summary>
        public static string SucceededCaption
        {
            get { return ResourceManager.GetString("SucceededCaption", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This product is now registered..
        /// </summary>
        public static string SucceededMessage
        {
            get { return ResourceManager.GetString("SucceededMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string FailedTitle
        {
            get { return ResourceManager.GetString("FailedTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration failed.
        /// </summary>
        public static string FailedCaption
        {
            get { return ResourceManager.GetString("FailedCaption", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This product could not be registered. Check the e-mail address and try again..
        /// </summary>
        public static string FailedMessage
        {
            get { return ResourceManager.GetString("FailedMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string CreateAccountTitle
        {
            get { return ResourceManager.GetString("CreateAccountTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No web browser.
        /// </summary>
        public static string CreateAccountCaption
        {
            get { return ResourceManager.GetString("CreateAccountCaption", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No web browser could be started to create an account..
        /// </summary>
        public static string CreateAccountMessage
        {
            get { return ResourceManager.GetString("CreateAccountMessage", resourceCulture); }
        }
    }
}
