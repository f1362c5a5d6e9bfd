namespace Zallanex.Electric.Unity.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zallanex.Electric.Unity.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Err_Create_DB_Pointer {
            get {
                return ResourceManager.GetString("Err_Create_DB_Pointer", resourceCulture);
            }
        }
        
        internal static string Err_DTM_Catalog_Load {
            get {
                return ResourceManager.GetString("Err_DTM_Catalog_Load", resourceCulture);
            }
        }
        
        internal static string Err_DTM_Catalog_save {
            get {
                return ResourceManager.GetString("Err_DTM_Catalog_save", resourceCulture);
            }
        }
        
        internal static string Err_DtmXmlSchema_Default_Directory {
            get {
                return ResourceManager.GetString("Err_DtmXmlSchema_Default_Directory", resourceCulture);
            }
        }
        
        internal static string Err_Get_Dtm_Catalog_Failed {
            get {
                return ResourceManager.GetString("Err_Get_Dtm_Catalog_Failed", resourceCulture);
            }
        }
        
        internal static string Err_Invalid_Data_Access_Mode_Type_Enum {
            get {
                return ResourceManager.GetString("Err_Invalid_Data_Access_Mode_Type_Enum", resourceCulture);
            }
        }
        
        internal static string Err_Invalid_Log_Event_Listener_Callback {
            get {
                return ResourceManager.GetString("Err_Invalid_Log_Event_Listener_Callback", resourceCulture);
            }
        }
        
        internal static string Err_Invalid_Log_Event_Type_Enum {
            get {
                return ResourceManager.GetString("Err_Invalid_Log_Event_Type_Enum", resourceCulture);
            }
        }
        
        internal static string Err_Invalid_Param {
            get {
                return ResourceManager.GetString("Err_Invalid_Param", resourceCulture);
            }
        }
        
        internal static string Err_Invalid_User_Operation_Phase {
            get {
                return ResourceManager.GetString("Err_Invalid_User_Operation_Phase", resourceCulture);
            }
        }
        
        internal static string Err_Invalid_User_Role_Enum {
            get {
                return ResourceManager.GetString("Err_Invalid_User_Role_Enum", resourceCulture);
            }
        }
        
        internal static string Err_Param_Null {
            get {
                return ResourceManager.GetString("Err_Param_Null", resourceCulture);
            }
        }
        
        internal static string Err_Pointer_NULL {
            get {
                return ResourceManager.GetString("Err_Pointer_NULL", resourceCulture);
            }
        }
        
        internal static string Err_RuntimeConfig_File_Load {
            get {
                return ResourceManager.GetString("Err_RuntimeConfig_File_Load", resourceCulture);
            }
        }
        
        internal static string Err_RuntimeConfig_File_Not_Found {
            get {
                return ResourceManager.GetString("Err_RuntimeConfig_File_Not_Found", resourceCulture);
            }
        }
        
        internal static string Err_Standard_File_Not_Found {
            get {
                return ResourceManager.GetString("Err_Standard_File_Not_Found", resourceCulture);
            }
        }
        
        internal static string Err_XML_Invalide_Content {
            get {
                return ResourceManager.GetString("Err_XML_Invalide_Content", resourceCulture);
            }
        }
    }
}
