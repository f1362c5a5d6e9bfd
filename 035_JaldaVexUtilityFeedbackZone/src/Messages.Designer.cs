namespace JaldaVex.Utility.FeedbackZone {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldaVex.Utility.FeedbackZone.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Feedback provider is already initialized.
        /// </summary>
        internal static string CannotReinitializeFeedbackProvider {
            get {
                return ResourceManager.GetString("CannotReinitializeFeedbackProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Error loading message while grid record delegate is null.
        /// </summary>
        internal static string ErrorLoadingMessagesWhileGridRecordDelegateIsNull {
            get {
                return ResourceManager.GetString("ErrorLoadingMessagesWhileGridRecordDelegateIsNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Error retrieving xml content.
        /// </summary>
        internal static string ErrorRetrievingXMLContent {
            get {
                return ResourceManager.GetString("ErrorRetrievingXMLContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Error retrieving xml string.
        /// </summary>
        internal static string ErrorRetrievingXMLString {
            get {
                return ResourceManager.GetString("ErrorRetrievingXMLString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Feedback buffer unknown.
        /// </summary>
        internal static string ErrorUnknownFeedbackBuffer {
            get {
                return ResourceManager.GetString("ErrorUnknownFeedbackBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Event args for OnNewTrace must implement FeedbackEventArgs.
        /// </summary>
        internal static string EventArgsForOnNewTraceMustImplementFeedbackEventArgs {
            get {
                return ResourceManager.GetString("EventArgsForOnNewTraceMustImplementFeedbackEventArgs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Feedback provider must contain at least 1 buffer to initialize the FeedbackModelView.
        /// </summary>
        internal static string InitializingErrorModelViewWithEmptyFeedbackProvider {
            get {
                return ResourceManager.GetString("InitializingErrorModelViewWithEmptyFeedbackProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Feedback provider must contain at least 1 buffer to initialize the FeedbackModelView.
        /// </summary>
        internal static string InitializingOutputModelViewWithEmptyFeedbackProvider {
            get {
                return ResourceManager.GetString("InitializingOutputModelViewWithEmptyFeedbackProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Invalid buffer name: {0}.
        /// </summary>
        internal static string InvalidBufferName0 {
            get {
                return ResourceManager.GetString("InvalidBufferName0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Received message of unknown category: {0}.
        /// </summary>
        internal static string ReceivedMessageOfUnknownCategory {
            get {
                return ResourceManager.GetString("ReceivedMessageOfUnknownCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est The target is not a Brush object.
        /// </summary>
        internal static string TheTargetMustBeOfTypeSystemWindowsMediaBrush {
            get {
                return ResourceManager.GetString("TheTargetMustBeOfTypeSystemWindowsMediaBrush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne adaptée à la langue actuelle dont la valeur est Feedback buffer unknown.
        /// </summary>
        internal static string UnknownFeedbackBuffer {
            get {
                return ResourceManager.GetString("UnknownFeedbackBuffer", resourceCulture);
            }
        }
    }
}
