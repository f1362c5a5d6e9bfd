namespace ALVATRO.ToolPattern.Data.EF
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
                    resourceMan = new global::System.Resources.ResourceManager("ALVATRO.ToolPattern.Data.EF.Messages", typeof(Messages).Assembly);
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
        ///   Looks up a localized string similar to The argument cannot be the default value..
        /// </summary>
        internal static string ArgumentCouldNotBeDefault
        {
            get { return ResourceManager.GetString("ArgumentCouldNotBeDefault", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The entity cannot be updated because it is not attached to the context..
        /// </summary>
        internal static string ArgumentCouldNotBeUpdated
        {
            get { return ResourceManager.GetString("ArgumentCouldNotBeUpdated", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The entity failed validation..
        /// </summary>
        internal static string DbEntityValidationException
        {
            get { return ResourceManager.GetString("DbEntityValidationException", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An error occurred while accessing the data store..
        /// </summary>
        internal static string EntityExceptionOccured
        {
            get { return ResourceManager.GetString("EntityExceptionOccured", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data exception cannot be swallowed..
        /// </summary>
        internal static string ExceptionCanNotBeSwallowed
        {
            get { return ResourceManager.GetString("ExceptionCanNotBeSwallowed", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The specification has no predicate..
        /// </summary>
        internal static string MissingPredicate
        {
            get { return ResourceManager.GetString("MissingPredicate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The object of type '{0}' no longer exists..
        /// </summary>
        internal static string ObjectDoesNotLongerExists
        {
            get { return ResourceManager.GetString("ObjectDoesNotLongerExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The entity of '{0}' was changed or deleted by another user..
        /// </summary>
        internal static string OptimisticConcurencyException
        {
            get { return ResourceManager.GetString("OptimisticConcurencyException", resourceCulture); }
        }
    }
}
