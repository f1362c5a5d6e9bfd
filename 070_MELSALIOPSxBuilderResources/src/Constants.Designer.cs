namespace MELSALIO.PSxBuilder.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Constants
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MELSALIO.PSxBuilder.Resources.Constants", typeof(Constants).Assembly);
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
        ///   Looks up a localized string similar to ACCESSORY.
        /// </summary>
        public static string ACCESSORY
        {
            get { return ResourceManager.GetString("ACCESSORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string AutoConfiguration_DEFAULT_CONTROL_NETWORK_PROFILE_NAME
        {
            get { return ResourceManager.GetString("AutoConfiguration_DEFAULT_CONTROL_NETWORK_PROFILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;ControlNetworkConfiguration name="Default"&gt;         &lt;Item kind="Hardware"&gt;           &lt;Name&gt;PAC8 Bas.
        /// </summary>
        public static string AutoConfiguration_DEFAULT_GRID_PROFILE
        {
            get { return ResourceManager.GetString("AutoConfiguration_DEFAULT_GRID_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string AutoConfiguration_DEFAULT_SOFTWARE_PROFILE_NAME
        {
            get { return ResourceManager.GetString("AutoConfiguration_DEFAULT_SOFTWARE_PROFILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DefaultAutoConfiguration.xml.
        /// </summary>
        public static string AutoConfiguration_DEFAULT_XML_FILE
        {
            get { return ResourceManager.GetString("AutoConfiguration_DEFAULT_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoConfiguration.
        /// </summary>
        public static string AutoConfiguration_MODULE_NAME
        {
            get { return ResourceManager.GetString("AutoConfiguration_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoConfiguration.
        /// </summary>
        public static string AutoConfiguration_RESSOURCE_XML
        {
            get { return ResourceManager.GetString("AutoConfiguration_RESSOURCE_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.xap.
        /// </summary>
        public static string AutoConfiguration_XAC_FILE
        {
            get { return ResourceManager.GetString("AutoConfiguration_XAC_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoConfiguration.xml.
        /// </summary>
        public static string AutoConfiguration_XML_FILE
        {
            get { return ResourceManager.GetString("AutoConfiguration_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoConfiguration.xsd.
        /// </summary>
        public static string AutoConfiguration_XSD_FILE
        {
            get { return ResourceManager.GetString("AutoConfiguration_XSD_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessories.xml.
        /// </summary>
        public static string BillOfMaterial_ACCESSORIES_RESULTS
        {
            get { return ResourceManager.GetString("BillOfMaterial_ACCESSORIES_RESULTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BOM.xlsx.
        /// </summary>
        public static string BillOfMaterial_BOM_EXCEL_EXPORT_FILE
        {
            get { return ResourceManager.GetString("BillOfMaterial_BOM_EXCEL_EXPORT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.xlsx.
        /// </summary>
        public static string BillOfMaterial_DISCOUNT_EXCEL
        {
            get { return ResourceManager.GetString("BillOfMaterial_DISCOUNT_EXCEL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount_V2_.xlsx.
        /// </summary>
        public static string BillOfMaterial_DISCOUNT_XLSX
        {
            get { return ResourceManager.GetString("BillOfMaterial_DISCOUNT_XLSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.xml.
        /// </summary>
        public static string BillOfMaterial_DISCOUNT_XML
        {
            get { return ResourceManager.GetString("BillOfMaterial_DISCOUNT_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BillOfMaterial.
        /// </summary>
        public static string BillOfMaterial_EVENT_MANAGER_NAME
        {
            get { return ResourceManager.GetString("BillOfMaterial_EVENT_MANAGER_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BillOfMaterial.
        /// </summary>
        public static string BillOfMaterial_MODULE_NAME
        {
            get { return ResourceManager.GetString("BillOfMaterial_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prices.xlsx.
        /// </summary>
        public static string BillOfMaterial_PRICE_XLSX
        {
            get { return ResourceManager.GetString("BillOfMaterial_PRICE_XLSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prices.xml.
        /// </summary>
        public static string BillOfMaterial_PRICE_XML
        {
            get { return ResourceManager.GetString("BillOfMaterial_PRICE_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BillOfMaterial.
        /// </summary>
        public static string BillOfMaterial_RESSOURCE_XML
        {
            get { return ResourceManager.GetString("BillOfMaterial_RESSOURCE_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BOM.xml.
        /// </summary>
        public static string BillOfMaterial_XML_INPUT_FILE
        {
            get { return ResourceManager.GetString("BillOfMaterial_XML_INPUT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to bom_output.xml.
        /// </summary>
        public static string BillOfMaterial_XML_OUTPUT_FILE
        {
            get { return ResourceManager.GetString("BillOfMaterial_XML_OUTPUT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BillOfMaterial.xsd.
        /// </summary>
        public static string BillOfMaterial_XSD_FILE
        {
            get { return ResourceManager.GetString("BillOfMaterial_XSD_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BOM_ClientSetup.xml.
        /// </summary>
        public static string BOM_SETUP_FILE_NAME
        {
            get { return ResourceManager.GetString("BOM_SETUP_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BOM.xml.
        /// </summary>
        public static string BOM_XML_OUTPUT_FILE
        {
            get { return ResourceManager.GetString("BOM_XML_OUTPUT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to .xbs.
        /// </summary>
        public static string BUILDER_FILE_EXTENSION
        {
            get { return ResourceManager.GetString("BUILDER_FILE_EXTENSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoConfigurationViewModel.
        /// </summary>
        public static string BuilderViewModel_AutoConfigurationViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_AutoConfigurationViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BillOfMaterialViewModel.
        /// </summary>
        public static string BuilderViewModel_BillOfMaterialViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_BillOfMaterialViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ConfigurationViewModel.
        /// </summary>
        public static string BuilderViewModel_ConfigurationViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_ConfigurationViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitConfigurationViewModel.
        /// </summary>
        public static string BuilderViewModel_ControlUnitConfigurationViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_ControlUnitConfigurationViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEditionViewModel.
        /// </summary>
        public static string BuilderViewModel_ControlUnitEditionViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_ControlUnitEditionViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DeviceBusConfigurationViewModel.
        /// </summary>
        public static string BuilderViewModel_DeviceBusConfigurationViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_DeviceBusConfigurationViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PlantEditionViewModel.
        /// </summary>
        public static string BuilderViewModel_PlantEditionViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_PlantEditionViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectInformationViewModel.
        /// </summary>
        public static string BuilderViewModel_ProjectInformationViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_ProjectInformationViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectManagementViewModel.
        /// </summary>
        public static string BuilderViewModel_ProjectManagementViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_ProjectManagementViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to QuotationViewModel.
        /// </summary>
        public static string BuilderViewModel_QuotationViewModel
        {
            get { return ResourceManager.GetString("BuilderViewModel_QuotationViewModel", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Catalog.
        /// </summary>
        public static string CATALOG_DIRECTORY
        {
            get { return ResourceManager.GetString("CATALOG_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to MELSALIO.
        /// </summary>
        public static string COMPANY_NAME
        {
            get { return ResourceManager.GetString("COMPANY_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ConfigurationBuilder.
        /// </summary>
        public static string CONFIGURATION_BUILDER
        {
            get { return ResourceManager.GetString("CONFIGURATION_BUILDER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to configurationBuilder.
        /// </summary>
        public static string ConfigurationBuilder_MODULE_NAME
        {
            get { return ResourceManager.GetString("ConfigurationBuilder_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CANopen.
        /// </summary>
        public static string CONTROL_NETWORK_LOCATION
        {
            get { return ResourceManager.GetString("CONTROL_NETWORK_LOCATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Control Unit.
        /// </summary>
        public static string CONTROL_UNIT_DIRECTORY_PREFIX
        {
            get { return ResourceManager.GetString("CONTROL_UNIT_DIRECTORY_PREFIX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitConfigurationOverview.
        /// </summary>
        public static string ControlUnitConfiguration_MODULE_NAME
        {
            get { return ResourceManager.GetString("ControlUnitConfiguration_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEdition_Accessories.xml.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_RESULTS
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_RESULTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DefaultControlUnitOverview.xml.
        /// </summary>
        public static string ControlUnitEdition_DEFAULT_XML_FILE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_DEFAULT_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEdition.
        /// </summary>
        public static string ControlUnitEdition_EVENT_MANAGER_NAME
        {
            get { return ResourceManager.GetString("ControlUnitEdition_EVENT_MANAGER_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEdition.
        /// </summary>
        public static string ControlUnitEdition_MODULE_NAME
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEdition.
        /// </summary>
        public static string ControlUnitEdition_RESSOURCE_XML
        {
            get { return ResourceManager.GetString("ControlUnitEdition_RESSOURCE_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEdition.xml.
        /// </summary>
        public static string ControlUnitEdition_XML_FILE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnitEdition.xsd.
        /// </summary>
        public static string ControlUnitEdition_XSD_FILE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_XSD_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Converter.
        /// </summary>
        public static string Converter_MODULE_NAME
        {
            get { return ResourceManager.GetString("Converter_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Datasheets.
        /// </summary>
        public static string DATASHEET_DIRECTORY
        {
            get { return ResourceManager.GetString("DATASHEET_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Control unit copy.
        /// </summary>
        public static string DEFAULT_CONTROL_UNIT_COPY_NAME_PREFIX
        {
            get { return ResourceManager.GetString("DEFAULT_CONTROL_UNIT_COPY_NAME_PREFIX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Control unit.
        /// </summary>
        public static string DEFAULT_CONTROL_UNIT_NAME_PREFIX
        {
            get { return ResourceManager.GetString("DEFAULT_CONTROL_UNIT_NAME_PREFIX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSXLocal.
        /// </summary>
        public static string DEFAULT_FILE_PROFILE_PSX_PROFILE
        {
            get { return ResourceManager.GetString("DEFAULT_FILE_PROFILE_PSX_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DefaultSettings.xml.
        /// </summary>
        public static string DEFAULT_OPTIONS_XML_FILE
        {
            get { return ResourceManager.GetString("DEFAULT_OPTIONS_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSxSetup.
        /// </summary>
        public static string DEFAULT_PLANT_NAME_PREFIX
        {
            get { return ResourceManager.GetString("DEFAULT_PLANT_NAME_PREFIX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PlantOverview.
        /// </summary>
        public static string DEFAULT_PLANT_PSX
        {
            get { return ResourceManager.GetString("DEFAULT_PLANT_PSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DefaultPSxSetup.
        /// </summary>
        public static string DEFAULT_PROFILE_FILE_NAME
        {
            get { return ResourceManager.GetString("DEFAULT_PROFILE_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DefaultSettings.xml.
        /// </summary>
        public static string DEFAULT_SETTINGS_AUTO_CONF_XML
        {
            get { return ResourceManager.GetString("DEFAULT_SETTINGS_AUTO_CONF_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DEVICE.
        /// </summary>
        public static string DEVICE
        {
            get { return ResourceManager.GetString("DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modbus.
        /// </summary>
        public static string DEVICE_BUS_TYPE_NAME
        {
            get { return ResourceManager.GetString("DEVICE_BUS_TYPE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.xlsx.
        /// </summary>
        public static string DISCOUNT_FILE
        {
            get { return ResourceManager.GetString("DISCOUNT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ArrayOfProductDiscountRequest.
        /// </summary>
        public static string DISCOUNT_LIST_TAG
        {
            get { return ResourceManager.GetString("DISCOUNT_LIST_TAG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount_V2.xlsx.
        /// </summary>
        public static string DISCOUNT_XLSX
        {
            get { return ResourceManager.GetString("DISCOUNT_XLSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.xml.
        /// </summary>
        public static string DISCOUNT_XML
        {
            get { return ResourceManager.GetString("DISCOUNT_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity.xaf.
        /// </summary>
        public static string EDITED_XAF_FILE_NAME
        {
            get { return ResourceManager.GetString("EDITED_XAF_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to EventManager.
        /// </summary>
        public static string EVENT_MANAGER_NAME
        {
            get { return ResourceManager.GetString("EVENT_MANAGER_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to FileName.
        /// </summary>
        public static string FILE_NAME_PARAMETER
        {
            get { return ResourceManager.GetString("FILE_NAME_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gateways.
        /// </summary>
        public static string GATEWAY_ITEM_NAME
        {
            get { return ResourceManager.GetString("GATEWAY_ITEM_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.xef.
        /// </summary>
        public static string GENERATED_XAF_FILE_NAME
        {
            get { return ResourceManager.GetString("GENERATED_XAF_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Content\PSxBuilderHelp.chm.
        /// </summary>
        public static string HELP_FILE_PATH
        {
            get { return ResourceManager.GetString("HELP_FILE_PATH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Images.
        /// </summary>
        public static string IMAGES_FOLDER
        {
            get { return ResourceManager.GetString("IMAGES_FOLDER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to InstallDir.
        /// </summary>
        public static string INSTALL_DIRECTORY_IN_REGISTRY
        {
            get { return ResourceManager.GetString("INSTALL_DIRECTORY_IN_REGISTRY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\MELSALIO\PSxBuilder.
        /// </summary>
        public static string INSTALL_KEY_IN_REGISTRY
        {
            get { return ResourceManager.GetString("INSTALL_KEY_IN_REGISTRY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string INSTALL_VERSION_REGISTRY_KEY
        {
            get { return ResourceManager.GetString("INSTALL_VERSION_REGISTRY_KEY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.xap.
        /// </summary>
        public static string LAST_GENERATED_XAC
        {
            get { return ResourceManager.GetString("LAST_GENERATED_XAC", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.xef.
        /// </summary>
        public static string LAST_GENERATED_XAF
        {
            get { return ResourceManager.GetString("LAST_GENERATED_XAF", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to .lock.
        /// </summary>
        public static string LOCK_FILE_EXTENSION
        {
            get { return ResourceManager.GetString("LOCK_FILE_EXTENSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Main.
        /// </summary>
        public static string MAIN_REGION
        {
            get { return ResourceManager.GetString("MAIN_REGION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 11.1.
        /// </summary>
        public static string MAX_SUPPORTED_UNITY_MAJOR_VERSION
        {
            get { return ResourceManager.GetString("MAX_SUPPORTED_UNITY_MAJOR_VERSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        public static string MESSAGE_PARAMETER
        {
            get { return ResourceManager.GetString("MESSAGE_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CANopen.
        /// </summary>
        public static string NETWORK_ITEM_NAME
        {
            get { return ResourceManager.GetString("NETWORK_ITEM_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration has no accessory.
        /// </summary>
        public static string NO_ACCESSORY
        {
            get { return ResourceManager.GetString("NO_ACCESSORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration has no network hardware item.
        /// </summary>
        public static string NO_NETWORK_HARDWARE
        {
            get { return ResourceManager.GetString("NO_NETWORK_HARDWARE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration has no software item.
        /// </summary>
        public static string NO_SOFTWARE
        {
            get { return ResourceManager.GetString("NO_SOFTWARE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PAC_.
        /// </summary>
        public static string NOTIFICATION_PREFIX
        {
            get { return ResourceManager.GetString("NOTIFICATION_PREFIX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to OPTION.
        /// </summary>
        public static string OPTION
        {
            get { return ResourceManager.GetString("OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to OPTIONS_XML_FILE.
        /// </summary>
        public static string OPTIONS_XML_FILE
        {
            get { return ResourceManager.GetString("OPTIONS_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PAC_Catalog.
        /// </summary>
        public static string PAC_CATALOG_DIRECTORY
        {
            get { return ResourceManager.GetString("PAC_CATALOG_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSX.
        /// </summary>
        public static string PLANT_PSX
        {
            get { return ResourceManager.GetString("PLANT_PSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Plant.xml.
        /// </summary>
        public static string PLANT_XML_FILE
        {
            get { return ResourceManager.GetString("PLANT_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PlantEdition.
        /// </summary>
        public static string PlantEdition_MODULE_NAME
        {
            get { return ResourceManager.GetString("PlantEdition_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Price.xlsx.
        /// </summary>
        public static string PRICE_FILE
        {
            get { return ResourceManager.GetString("PRICE_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PriceFile_V2.xlsx.
        /// </summary>
        public static string PRICE_XLSX
        {
            get { return ResourceManager.GetString("PRICE_XLSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PriceFile.xml.
        /// </summary>
        public static string PRICE_XML
        {
            get { return ResourceManager.GetString("PRICE_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProductCatalog.
        /// </summary>
        public static string ProductCatalog_MODULE_NAME
        {
            get { return ResourceManager.GetString("ProductCatalog_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DefaultProductSelector.xml.
        /// </summary>
        public static string ProductSelector_DEFAULT_SETTINGS_FILE
        {
            get { return ResourceManager.GetString("ProductSelector_DEFAULT_SETTINGS_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Catalog.
        /// </summary>
        public static string ProductSelector_MODULE_NAME
        {
            get { return ResourceManager.GetString("ProductSelector_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSxCatalogViewerSettings.xml.
        /// </summary>
        public static string ProductSelector_SETTINGS_FILE
        {
            get { return ResourceManager.GetString("ProductSelector_SETTINGS_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSXLocal.
        /// </summary>
        public static string PROFILE_PSX_PROFILE
        {
            get { return ResourceManager.GetString("PROFILE_PSX_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string PROJECT_DIRECTORY
        {
            get { return ResourceManager.GetString("PROJECT_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.xml.
        /// </summary>
        public static string ProjectInformation_DEFAULT_XML_FILE
        {
            get { return ResourceManager.GetString("ProjectInformation_DEFAULT_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectInformation.
        /// </summary>
        public static string ProjectInformation_MODULE_NAME
        {
            get { return ResourceManager.GetString("ProjectInformation_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectDescription.xml.
        /// </summary>
        public static string ProjectInformation_XML_FILE
        {
            get { return ResourceManager.GetString("ProjectInformation_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configurations.
        /// </summary>
        public static string PROJECTS_DIRECTORY
        {
            get { return ResourceManager.GetString("PROJECTS_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSx Configurator.
        /// </summary>
        public static string PSX_BUILDER_APPLICATION_TITLE
        {
            get { return ResourceManager.GetString("PSX_BUILDER_APPLICATION_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSxBuilder.
        /// </summary>
        public static string PSX_BUILDER_DIRECTORY
        {
            get { return ResourceManager.GetString("PSX_BUILDER_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resources.
        /// </summary>
        public static string PSX_BUILDER_RESOURCE_DIRECTORY
        {
            get { return ResourceManager.GetString("PSX_BUILDER_RESOURCE_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 6.1.100.
        /// </summary>
        public static string PSX_BUILDER_VERSION
        {
            get { return ResourceManager.GetString("PSX_BUILDER_VERSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSx Selector.
        /// </summary>
        public static string PSX_SELECTOR_APPLICATION_TITLE
        {
            get { return ResourceManager.GetString("PSX_SELECTOR_APPLICATION_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string PSxBuilder_DEFAULT_FILE_NAME
        {
            get { return ResourceManager.GetString("PSxBuilder_DEFAULT_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSxBuilder.
        /// </summary>
        public static string PSxBuilder_MODULE_NAME
        {
            get { return ResourceManager.GetString("PSxBuilder_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Quotation.
        /// </summary>
        public static string Quotation_MODULE_NAME
        {
            get { return ResourceManager.GetString("Quotation_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to \.
        /// </summary>
        public static string REGISTRY_SEPARATOR
        {
            get { return ResourceManager.GetString("REGISTRY_SEPARATOR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resources.
        /// </summary>
        public static string RESOURCE_PATH
        {
            get { return ResourceManager.GetString("RESOURCE_PATH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scenario.
        /// </summary>
        public static string SCENARIO_PARAMETER
        {
            get { return ResourceManager.GetString("SCENARIO_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ScreenName.
        /// </summary>
        public static string SCREEN_NAME_PARAMETER
        {
            get { return ResourceManager.GetString("SCREEN_NAME_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string SELECT_PROFILE
        {
            get { return ResourceManager.GetString("SELECT_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SizerBusinessController.
        /// </summary>
        public static string SIZER_BUSINESS_CONTROLLER
        {
            get { return ResourceManager.GetString("SIZER_BUSINESS_CONTROLLER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SizerProjectFolder.
        /// </summary>
        public static string SIZER_PROJECT_FOLDER
        {
            get { return ResourceManager.GetString("SIZER_PROJECT_FOLDER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sizer.
        /// </summary>
        public static string SIZER_TMP_FOLDER
        {
            get { return ResourceManager.GetString("SIZER_TMP_FOLDER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software.
        /// </summary>
        public static string SOFTWARE_ITEM_NAME
        {
            get { return ResourceManager.GetString("SOFTWARE_ITEM_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SOFTWARE\MELSALIO\CowireTools\SizerConfigurator\1.0.
        /// </summary>
        public static string SOFTWARE_REGISTRY_KEY
        {
            get { return ResourceManager.GetString("SOFTWARE_REGISTRY_KEY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Machine.
        /// </summary>
        public static string STATE_MACHINE_PREFIX
        {
            get { return ResourceManager.GetString("STATE_MACHINE_PREFIX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to StateName.
        /// </summary>
        public static string STATE_NAME_PARAMETER
        {
            get { return ResourceManager.GetString("STATE_NAME_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Temporary.
        /// </summary>
        public static string TEMPORARY_DIRECTORY
        {
            get { return ResourceManager.GetString("TEMPORARY_DIRECTORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to TriggerName.
        /// </summary>
        public static string TRIGGER_NAME_PARAMETER
        {
            get { return ResourceManager.GetString("TRIGGER_NAME_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.xef.
        /// </summary>
        public static string UNITY_EXPORTED_XEF_FILE_NAME
        {
            get { return ResourceManager.GetString("UNITY_EXPORTED_XEF_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.zef.
        /// </summary>
        public static string UNITY_EXPORTED_ZEF_FILE_NAME
        {
            get { return ResourceManager.GetString("UNITY_EXPORTED_ZEF_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationUnity_Exported.xef.
        /// </summary>
        public static string UNITY_PRO_OUTPUT_XAF
        {
            get { return ResourceManager.GetString("UNITY_PRO_OUTPUT_XAF", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 10.
        /// </summary>
        public static string UNITY_V10_MAJOR_VERSION
        {
            get { return ResourceManager.GetString("UNITY_V10_MAJOR_VERSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to UserPrompt.
        /// </summary>
        public static string USER_PROMPT_PARAMETER
        {
            get { return ResourceManager.GetString("USER_PROMPT_PARAMETER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to .xlsx.
        /// </summary>
        public static string XLSX_EXTENSION
        {
            get { return ResourceManager.GetString("XLSX_EXTENSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ArrayOfProductDiscountRequest.
        /// </summary>
        public static string XML_DISCOUNT_ROOT
        {
            get { return ResourceManager.GetString("XML_DISCOUNT_ROOT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to .xml.
        /// </summary>
        public static string XML_EXTENSION
        {
            get { return ResourceManager.GetString("XML_EXTENSION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectDescription.xml.
        /// </summary>
        public static string XML_FILE_NAME_PROJECT_INFO
        {
            get { return ResourceManager.GetString("XML_FILE_NAME_PROJECT_INFO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ArrayOfProductPriceRequest.
        /// </summary>
        public static string XML_PRICE_ROOT
        {
            get { return ResourceManager.GetString("XML_PRICE_ROOT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 01.00.
        /// </summary>
        public static string XML_VERSION_01_00
        {
            get { return ResourceManager.GetString("XML_VERSION_01_00", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 02.00.
        /// </summary>
        public static string XML_VERSION_02_00
        {
            get { return ResourceManager.GetString("XML_VERSION_02_00", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 03.00.
        /// </summary>
        public static string XML_VERSION_03_00
        {
            get { return ResourceManager.GetString("XML_VERSION_03_00", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ZIP_TOOL.zip.
        /// </summary>
        public static string ZIP_TOOL_FILE_NAME
        {
            get { return ResourceManager.GetString("ZIP_TOOL_FILE_NAME", resourceCulture); }
        }
    }
}
