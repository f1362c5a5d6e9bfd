namespace MELSALIO.PSxBuilder.AppConverter.V1.Resources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, 
    ///   à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Constants {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Constants() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager, mise en cache, utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MELSALIO.PSxBuilder.AppConverter.V1.Resources.Constants", typeof(Constants).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AutoConfiguration.xml.
        /// </summary>
        public static string AutoConfiguration_DEFAULT_XML_FILE {
            get {
                return ResourceManager.GetString("AutoConfiguration_DEFAULT_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à auto_configuration.xml.
        /// </summary>
        public static string AutoConfiguration_RESSOURCE_XML {
            get {
                return ResourceManager.GetString("AutoConfiguration_RESSOURCE_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MaitreOeuvre.xac.
        /// </summary>
        public static string AutoConfiguration_XAC_FILE {
            get {
                return ResourceManager.GetString("AutoConfiguration_XAC_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MaitreOeuvre.xml.
        /// </summary>
        public static string AutoConfiguration_XML_FILE {
            get {
                return ResourceManager.GetString("AutoConfiguration_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à auto_configuration_01_02.xsd.
        /// </summary>
        public static string AutoConfiguration_XSD_FILE {
            get {
                return ResourceManager.GetString("AutoConfiguration_XSD_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/StockCatalog.xml.
        /// </summary>
        public static string BillOfMaterial_ACCESSORIES_RESULTS {
            get {
                return ResourceManager.GetString("BillOfMaterial_ACCESSORIES_RESULTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} - BOM.xls.
        /// </summary>
        public static string BillOfMaterial_BOM_EXCEL_EXPORT_FILE {
            get {
                return ResourceManager.GetString("BillOfMaterial_BOM_EXCEL_EXPORT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/discount.xls.
        /// </summary>
        public static string BillOfMaterial_DISCOUNT_EXCEL {
            get {
                return ResourceManager.GetString("BillOfMaterial_DISCOUNT_EXCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/discount.xlsx.
        /// </summary>
        public static string BillOfMaterial_DISCOUNT_XLSX {
            get {
                return ResourceManager.GetString("BillOfMaterial_DISCOUNT_XLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/discount.xml.
        /// </summary>
        public static string BillOfMaterial_DISCOUNT_XML {
            get {
                return ResourceManager.GetString("BillOfMaterial_DISCOUNT_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à business_controller.
        /// </summary>
        public static string BillOfMaterial_EVENT_MANAGER_NAME {
            get {
                return ResourceManager.GetString("BillOfMaterial_EVENT_MANAGER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/price.xlsx.
        /// </summary>
        public static string BillOfMaterial_PRICE_XLSX {
            get {
                return ResourceManager.GetString("BillOfMaterial_PRICE_XLSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/price.xml.
        /// </summary>
        public static string BillOfMaterial_PRICE_XML {
            get {
                return ResourceManager.GetString("BillOfMaterial_PRICE_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à best_value.xml.
        /// </summary>
        public static string BillOfMaterial_RESSOURCE_XML {
            get {
                return ResourceManager.GetString("BillOfMaterial_RESSOURCE_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à best_value.xml.
        /// </summary>
        public static string BillOfMaterial_XML_INPUT_FILE {
            get {
                return ResourceManager.GetString("BillOfMaterial_XML_INPUT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à output.xml.
        /// </summary>
        public static string BillOfMaterial_XML_OUTPUT_FILE {
            get {
                return ResourceManager.GetString("BillOfMaterial_XML_OUTPUT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à business_controller.xsd.
        /// </summary>
        public static string BillOfMaterial_XSD_FILE {
            get {
                return ResourceManager.GetString("BillOfMaterial_XSD_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à *.psxbuilder.
        /// </summary>
        public static string BUILDER_FILE_EXTENSION {
            get {
                return ResourceManager.GetString("BUILDER_FILE_EXTENSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration Unité de Contrôle PL7 Micro.
        /// </summary>
        public static string BuilderViewModel_AutoConfigurationViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_AutoConfigurationViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nomenclature.
        /// </summary>
        public static string BuilderViewModel_BillOfMaterialViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_BillOfMaterialViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration - Dimensionnement.
        /// </summary>
        public static string BuilderViewModel_ConfigurationViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_ConfigurationViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration Unité de Contrôle.
        /// </summary>
        public static string BuilderViewModel_ControlUnitConfigurationViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_ControlUnitConfigurationViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edition Unité de Contrôle.
        /// </summary>
        public static string BuilderViewModel_ControlUnitEditionViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_ControlUnitEditionViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration Système d&apos;Informations.
        /// </summary>
        public static string BuilderViewModel_DeviceBusConfigurationViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_DeviceBusConfigurationViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edition Architecture - Nomenclature SI.
        /// </summary>
        public static string BuilderViewModel_PlantEditionViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_PlantEditionViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations Projet.
        /// </summary>
        public static string BuilderViewModel_ProjectInformationViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_ProjectInformationViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Gestion Projet.
        /// </summary>
        public static string BuilderViewModel_ProjectManagementViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_ProjectManagementViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration - Devis.
        /// </summary>
        public static string BuilderViewModel_QuotationViewModel {
            get {
                return ResourceManager.GetString("BuilderViewModel_QuotationViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Catalog\.
        /// </summary>
        public static string CATALOG_DIRECTORY {
            get {
                return ResourceManager.GetString("CATALOG_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée donnant le nom de la société.
        /// </summary>
        public static string COMPANY_NAME {
            get {
                return ResourceManager.GetString("COMPANY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ConfigurationPSxBuilder.dll.
        /// </summary>
        public static string CONFIGURATION_BUILDER {
            get {
                return ResourceManager.GetString("CONFIGURATION_BUILDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Program/src/TCPIP/.
        /// </summary>
        public static string CONTROL_UNIT_DIRECTORY_PREFIX {
            get {
                return ResourceManager.GetString("CONTROL_UNIT_DIRECTORY_PREFIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/StockCatalog.xml.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_RESULTS {
            get {
                return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_RESULTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SEControlUnitConfiguration.xml.
        /// </summary>
        public static string ControlUnitEdition_DEFAULT_XML_FILE {
            get {
                return ResourceManager.GetString("ControlUnitEdition_DEFAULT_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à control_unit_edition.
        /// </summary>
        public static string ControlUnitEdition_EVENT_MANAGER_NAME {
            get {
                return ResourceManager.GetString("ControlUnitEdition_EVENT_MANAGER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à control_unit_edition.xml.
        /// </summary>
        public static string ControlUnitEdition_RESSOURCE_XML {
            get {
                return ResourceManager.GetString("ControlUnitEdition_RESSOURCE_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à EcuConfiguration.xml.
        /// </summary>
        public static string ControlUnitEdition_XML_FILE {
            get {
                return ResourceManager.GetString("ControlUnitEdition_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à control_unit_builder_01_00.xsd.
        /// </summary>
        public static string ControlUnitEdition_XSD_FILE {
            get {
                return ResourceManager.GetString("ControlUnitEdition_XSD_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Datasheet\.
        /// </summary>
        public static string DATASHEET_DIRECTORY {
            get {
                return ResourceManager.GetString("DATASHEET_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AppConfigurationPSxBuilder.xml.
        /// </summary>
        public static string DEFAULT_OPTIONS_XML_FILE {
            get {
                return ResourceManager.GetString("DEFAULT_OPTIONS_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\DefaultPlant.psx.
        /// </summary>
        public static string DEFAULT_PLANT_PSX {
            get {
                return ResourceManager.GetString("DEFAULT_PLANT_PSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Profile.xml.
        /// </summary>
        public static string DEFAULT_PROFILE_FILE_NAME {
            get {
                return ResourceManager.GetString("DEFAULT_PROFILE_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à \Resources\ResourcesConfigTools.xml.
        /// </summary>
        public static string DEFAULT_SETTINGS_AUTO_CONF_XML {
            get {
                return ResourceManager.GetString("DEFAULT_SETTINGS_AUTO_CONF_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/discount.xls.
        /// </summary>
        public static string DISCOUNT_FILE {
            get {
                return ResourceManager.GetString("DISCOUNT_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à maitre_oeuvre.
        /// </summary>
        public static string EVENT_MANAGER_NAME {
            get {
                return ResourceManager.GetString("EVENT_MANAGER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à fileName.
        /// </summary>
        public static string FILE_NAME_PARAMETER {
            get {
                return ResourceManager.GetString("FILE_NAME_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MaitreOeuvre.xaf.
        /// </summary>
        public static string GENERATED_XAF_FILE_NAME {
            get {
                return ResourceManager.GetString("GENERATED_XAF_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\PslCompositionChantierDesigner.pdf.
        /// </summary>
        public static string HELP_FILE_PATH {
            get {
                return ResourceManager.GetString("HELP_FILE_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Images\.
        /// </summary>
        public static string IMAGES_FOLDER {
            get {
                return ResourceManager.GetString("IMAGES_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Directory.
        /// </summary>
        public static string INSTALL_DIRECTORY_IN_REGISTRY {
            get {
                return ResourceManager.GetString("INSTALL_DIRECTORY_IN_REGISTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Install.
        /// </summary>
        public static string INSTALL_KEY_IN_REGISTRY {
            get {
                return ResourceManager.GetString("INSTALL_KEY_IN_REGISTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Version.
        /// </summary>
        public static string INSTALL_VERSION_REGISTRY_KEY {
            get {
                return ResourceManager.GetString("INSTALL_VERSION_REGISTRY_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last_Generated_output.xac.
        /// </summary>
        public static string LAST_GENERATED_XAC {
            get {
                return ResourceManager.GetString("LAST_GENERATED_XAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last_Generated_output.xaf.
        /// </summary>
        public static string LAST_GENERATED_XAF {
            get {
                return ResourceManager.GetString("LAST_GENERATED_XAF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à *.xlck.
        /// </summary>
        public static string LOCK_FILE_EXTENSION {
            get {
                return ResourceManager.GetString("LOCK_FILE_EXTENSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 12.
        /// </summary>
        public static string MAX_SUPPORTED_UNITY_MAJOR_VERSION {
            get {
                return ResourceManager.GetString("MAX_SUPPORTED_UNITY_MAJOR_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à message.
        /// </summary>
        public static string MESSAGE_PARAMETER {
            get {
                return ResourceManager.GetString("MESSAGE_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Accessory.
        /// </summary>
        public static string NO_ACCESSORY {
            get {
                return ResourceManager.GetString("NO_ACCESSORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Network Hardware.
        /// </summary>
        public static string NO_NETWORK_HARDWARE {
            get {
                return ResourceManager.GetString("NO_NETWORK_HARDWARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No Software.
        /// </summary>
        public static string NO_SOFTWARE {
            get {
                return ResourceManager.GetString("NO_SOFTWARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NOTIFICATION:/.
        /// </summary>
        public static string NOTIFICATION_PREFIX {
            get {
                return ResourceManager.GetString("NOTIFICATION_PREFIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project/app_configuration_site.xml.
        /// </summary>
        public static string OPTIONS_XML_FILE {
            get {
                return ResourceManager.GetString("OPTIONS_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\PAC\.
        /// </summary>
        public static string PAC_CATALOG_DIRECTORY {
            get {
                return ResourceManager.GetString("PAC_CATALOG_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\defaultPlant.psx.
        /// </summary>
        public static string PLANT_PSX {
            get {
                return ResourceManager.GetString("PLANT_PSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog/price.xls.
        /// </summary>
        public static string PRICE_FILE {
            get {
                return ResourceManager.GetString("PRICE_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à \Resources\ResourcesSizerProductSelector.xml.
        /// </summary>
        public static string ProductSelector_DEFAULT_SETTINGS_FILE {
            get {
                return ResourceManager.GetString("ProductSelector_DEFAULT_SETTINGS_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Resources\resources_sizer_product_selector.xml.
        /// </summary>
        public static string ProductSelector_SETTINGS_FILE {
            get {
                return ResourceManager.GetString("ProductSelector_SETTINGS_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project/psxbuilder/.
        /// </summary>
        public static string PROJECT_DIRECTORY {
            get {
                return ResourceManager.GetString("PROJECT_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ProjectBuilderConfiguration.xml.
        /// </summary>
        public static string ProjectInformation_DEFAULT_XML_FILE {
            get {
                return ResourceManager.GetString("ProjectInformation_DEFAULT_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à project_information.xml.
        /// </summary>
        public static string ProjectInformation_XML_FILE {
            get {
                return ResourceManager.GetString("ProjectInformation_XML_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project/.
        /// </summary>
        public static string PROJECTS_DIRECTORY {
            get {
                return ResourceManager.GetString("PROJECTS_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Program/src/.
        /// </summary>
        public static string PSX_CONTROL_BUILDER_DIRECTORY {
            get {
                return ResourceManager.GetString("PSX_CONTROL_BUILDER_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Program/src/STANDARD/.
        /// </summary>
        public static string PSX_CONTROL_BUILDER_RESOURCE_DIRECTORY {
            get {
                return ResourceManager.GetString("PSX_CONTROL_BUILDER_RESOURCE_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 5.0.
        /// </summary>
        public static string PSX_CONTROL_BUILDER_VERSION {
            get {
                return ResourceManager.GetString("PSX_CONTROL_BUILDER_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à \.
        /// </summary>
        public static string REGISTRY_SEPARATOR {
            get {
                return ResourceManager.GetString("REGISTRY_SEPARATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à scenario.
        /// </summary>
        public static string SCENARIO_PARAMETER {
            get {
                return ResourceManager.GetString("SCENARIO_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à screenName.
        /// </summary>
        public static string SCREEN_NAME_PARAMETER {
            get {
                return ResourceManager.GetString("SCREEN_NAME_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select profile.
        /// </summary>
        public static string SELECT_PROFILE {
            get {
                return ResourceManager.GetString("SELECT_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sizer_BusinessController.xml.
        /// </summary>
        public static string SIZER_BUSINESS_CONTROLLER {
            get {
                return ResourceManager.GetString("SIZER_BUSINESS_CONTROLLER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Project\Sizer\.
        /// </summary>
        public static string SIZER_PROJECT_FOLDER {
            get {
                return ResourceManager.GetString("SIZER_PROJECT_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Sizer_tmp\.
        /// </summary>
        public static string SIZER_TMP_FOLDER {
            get {
                return ResourceManager.GetString("SIZER_TMP_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Software\.
        /// </summary>
        public static string SOFTWARE_REGISTRY_KEY {
            get {
                return ResourceManager.GetString("SOFTWARE_REGISTRY_KEY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à STATE_MACHINE:/.
        /// </summary>
        public static string STATE_MACHINE_PREFIX {
            get {
                return ResourceManager.GetString("STATE_MACHINE_PREFIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à stateName.
        /// </summary>
        public static string STATE_NAME_PARAMETER {
            get {
                return ResourceManager.GetString("STATE_NAME_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .\Temp\.
        /// </summary>
        public static string TEMPORARY_DIRECTORY {
            get {
                return ResourceManager.GetString("TEMPORARY_DIRECTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à triggerName.
        /// </summary>
        public static string TRIGGER_NAME_PARAMETER {
            get {
                return ResourceManager.GetString("TRIGGER_NAME_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à UnityToXEF.xef.
        /// </summary>
        public static string UNITY_EXPORTED_XEF_FILE_NAME {
            get {
                return ResourceManager.GetString("UNITY_EXPORTED_XEF_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à UnityToXEF.zef.
        /// </summary>
        public static string UNITY_EXPORTED_ZEF_FILE_NAME {
            get {
                return ResourceManager.GetString("UNITY_EXPORTED_ZEF_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à UnityToXEF.xaf.
        /// </summary>
        public static string UNITY_PRO_OUTPUT_XAF {
            get {
                return ResourceManager.GetString("UNITY_PRO_OUTPUT_XAF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 10.
        /// </summary>
        public static string UNITY_V10_MAJOR_VERSION {
            get {
                return ResourceManager.GetString("UNITY_V10_MAJOR_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à UnityOutput.xaf.
        /// </summary>
        public static string UNITY_XAF_FILE_NAME {
            get {
                return ResourceManager.GetString("UNITY_XAF_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à userPrompt.
        /// </summary>
        public static string USER_PROMPT_PARAMETER {
            get {
                return ResourceManager.GetString("USER_PROMPT_PARAMETER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à discounts.
        /// </summary>
        public static string XML_DISCOUNT_ROOT {
            get {
                return ResourceManager.GetString("XML_DISCOUNT_ROOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ProjectInformation.xml.
        /// </summary>
        public static string XML_FILE_NAME_PROJECT_INFO {
            get {
                return ResourceManager.GetString("XML_FILE_NAME_PROJECT_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à sheets.
        /// </summary>
        public static string XML_PRICE_ROOT {
            get {
                return ResourceManager.GetString("XML_PRICE_ROOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 01.00.
        /// </summary>
        public static string XML_VERSION_01_00 {
            get {
                return ResourceManager.GetString("XML_VERSION_01_00", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 02.00.
        /// </summary>
        public static string XML_VERSION_02_00 {
            get {
                return ResourceManager.GetString("XML_VERSION_02_00", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PsxBuilderModel.zef.
        /// </summary>
        public static string ZIP_TOOL_FILE_NAME {
            get {
                return ResourceManager.GetString("ZIP_TOOL_FILE_NAME", resourceCulture);
            }
        }
    }
}
