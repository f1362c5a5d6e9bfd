namespace MELSALIO.PSxBuilder.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Translations_EN
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MELSALIO.PSxBuilder.Resources.Translations_EN", typeof(Translations_EN).Assembly);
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
        ///   Looks up a localized string similar to Accessory.
        /// </summary>
        public static string ACCESSORY
        {
            get { return ResourceManager.GetString("ACCESSORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessories list.
        /// </summary>
        public static string ACCESSORY_LIST
        {
            get { return ResourceManager.GetString("ACCESSORY_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory profile.
        /// </summary>
        public static string ACCESSORY_PROFILE
        {
            get { return ResourceManager.GetString("ACCESSORY_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory profile edition.
        /// </summary>
        public static string ACCESSORY_PROFILE_EDITION
        {
            get { return ResourceManager.GetString("ACCESSORY_PROFILE_EDITION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add...
        /// </summary>
        public static string ADD
        {
            get { return ResourceManager.GetString("ADD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analog Inputs.
        /// </summary>
        public static string ANALOG_INPUTS
        {
            get { return ResourceManager.GetString("ANALOG_INPUTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analog Outputs.
        /// </summary>
        public static string ANALOG_OUTPUTS
        {
            get { return ResourceManager.GetString("ANALOG_OUTPUTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to APPLY.
        /// </summary>
        public static string APPLY
        {
            get { return ResourceManager.GetString("APPLY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Areas configuration for control unit {0}.
        /// </summary>
        public static string AREAS_CONFIGURATION
        {
            get { return ResourceManager.GetString("AREAS_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ATV.
        /// </summary>
        public static string ATV
        {
            get { return ResourceManager.GetString("ATV", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configure an area..
        /// </summary>
        public static string AutoConfiguration_AREA_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("AutoConfiguration_AREA_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to distributed.
        /// </summary>
        public static string AutoConfiguration_AREA_TYPE_DISTRIBUTED
        {
            get { return ResourceManager.GetString("AutoConfiguration_AREA_TYPE_DISTRIBUTED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to local.
        /// </summary>
        public static string AutoConfiguration_AREA_TYPE_LOCAL
        {
            get { return ResourceManager.GetString("AutoConfiguration_AREA_TYPE_LOCAL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to remote.
        /// </summary>
        public static string AutoConfiguration_AREA_TYPE_REMOTE
        {
            get { return ResourceManager.GetString("AutoConfiguration_AREA_TYPE_REMOTE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to remote.
        /// </summary>
        public static string AutoConfiguration_COLUMN_HEADER_REMOTE
        {
            get { return ResourceManager.GetString("AutoConfiguration_COLUMN_HEADER_REMOTE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration of:.
        /// </summary>
        public static string AutoConfiguration_CONFIGURATION_OF
        {
            get { return ResourceManager.GetString("AutoConfiguration_CONFIGURATION_OF", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configure a distributed IO area..
        /// </summary>
        public static string AutoConfiguration_DISTRIBUTED_AREA_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("AutoConfiguration_DISTRIBUTED_AREA_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cable length (last module) (m).
        /// </summary>
        public static string AutoConfiguration_ISLAND_LENGTH
        {
            get { return ResourceManager.GetString("AutoConfiguration_ISLAND_LENGTH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module number per island.
        /// </summary>
        public static string AutoConfiguration_MODULE_NUMBER
        {
            get { return ResourceManager.GetString("AutoConfiguration_MODULE_NUMBER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analyse unity project.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATE_STEP_ANALYSE_UNITY_PROJECT
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATE_STEP_ANALYSE_UNITY_PROJECT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close project.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATE_STEP_CLOSE_PROJECT
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATE_STEP_CLOSE_PROJECT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create unity project.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATE_STEP_CREATE_UNITY_PROJECT
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATE_STEP_CREATE_UNITY_PROJECT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing accessories configuration.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATE_STEP_INIT_ACCESSORIES_CONF
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATE_STEP_INIT_ACCESSORIES_CONF", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to init configuration.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATE_STEP_INIT_CONF
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATE_STEP_INIT_CONF", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing device list.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATE_STEP_INIT_DEVICE_LIST
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATE_STEP_INIT_DEVICE_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration generation failed..
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATION_DONE_KO
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATION_DONE_KO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration generation successfully done..
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATION_DONE_OK
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATION_DONE_OK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration generation successfully done. Please check warnings..
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATION_DONE_OK_WITH_WARNINGS
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATION_DONE_OK_WITH_WARNINGS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation in progress.
        /// </summary>
        public static string AutoConfiguration_MSG_GENERATION_IN_PROGRESS
        {
            get { return ResourceManager.GetString("AutoConfiguration_MSG_GENERATION_IN_PROGRESS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New configuration update generation required.
        /// </summary>
        public static string AutoConfiguration_NEW_GENERATION_REQUIRED
        {
            get { return ResourceManager.GetString("AutoConfiguration_NEW_GENERATION_REQUIRED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to remove {0}?.
        /// </summary>
        public static string AutoConfiguration_REMOVE_AREA_CONFIRMATION
        {
            get { return ResourceManager.GetString("AutoConfiguration_REMOVE_AREA_CONFIRMATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Topologic Device Address.
        /// </summary>
        public static string AutoConfiguration_TOPOLOGIC_DEVICE_ADDRESS
        {
            get { return ResourceManager.GetString("AutoConfiguration_TOPOLOGIC_DEVICE_ADDRESS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 100..120V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_100_120
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_100_120", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 110V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_110
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_110", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 125V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_125
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_125", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 200..240V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_200_240
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_200_240", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 220V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_220
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_220", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 24V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_24
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_24", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 48V.
        /// </summary>
        public static string AutoConfiguration_VOLTAGE_48
        {
            get { return ResourceManager.GetString("AutoConfiguration_VOLTAGE_48", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory.
        /// </summary>
        public static string BillOfMaterial_Accessory
        {
            get { return ResourceManager.GetString("BillOfMaterial_Accessory", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to External Ref.
        /// </summary>
        public static string BillOfMaterial_ExternalRef
        {
            get { return ResourceManager.GetString("BillOfMaterial_ExternalRef", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module.
        /// </summary>
        public static string BillOfMaterial_Module
        {
            get { return ResourceManager.GetString("BillOfMaterial_Module", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No configuration to export. Please generate it first..
        /// </summary>
        public static string BillOfMaterial_NO_BOM_TO_EXPORT
        {
            get { return ResourceManager.GetString("BillOfMaterial_NO_BOM_TO_EXPORT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rack or Drop.
        /// </summary>
        public static string BillOfMaterial_RackOrDrop
        {
            get { return ResourceManager.GetString("BillOfMaterial_RackOrDrop", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to TOTAL.
        /// </summary>
        public static string BillOfMaterial_TOTALX
        {
            get { return ResourceManager.GetString("BillOfMaterial_TOTALX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid.
        /// </summary>
        public static string BillOfMaterial_VALID_TEXTX
        {
            get { return ResourceManager.GetString("BillOfMaterial_VALID_TEXTX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid.
        /// </summary>
        public static string BillOfMaterial_VALIDX
        {
            get { return ResourceManager.GetString("BillOfMaterial_VALIDX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DEVICES.
        /// </summary>
        public static string BillOfMaterial_X_DEVICESX
        {
            get { return ResourceManager.GetString("BillOfMaterial_X_DEVICESX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to YES.
        /// </summary>
        public static string BillOfMaterial_YESX
        {
            get { return ResourceManager.GetString("BillOfMaterial_YESX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bus master.
        /// </summary>
        public static string BUS_MASTER
        {
            get { return ResourceManager.GetString("BUS_MASTER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cable length.
        /// </summary>
        public static string CABLE_LENGTH
        {
            get { return ResourceManager.GetString("CABLE_LENGTH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cables.
        /// </summary>
        public static string CABLES
        {
            get { return ResourceManager.GetString("CABLES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string CANCEL
        {
            get { return ResourceManager.GetString("CANCEL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Check action'.
        /// </summary>
        public static string CHECK_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("CHECK_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Check action'.
        /// </summary>
        public static string CHECK_OK_MESSAGE
        {
            get { return ResourceManager.GetString("CHECK_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Check action'.
        /// </summary>
        public static string CHECK_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("CHECK_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Close action'.
        /// </summary>
        public static string CLOSE_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("CLOSE_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Close action'.
        /// </summary>
        public static string CLOSE_OK_MESSAGE
        {
            get { return ResourceManager.GetString("CLOSE_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Close action'.
        /// </summary>
        public static string CLOSE_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("CLOSE_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete the bus?.
        /// </summary>
        public static string CONFIRM_BUS_DELETION
        {
            get { return ResourceManager.GetString("CONFIRM_BUS_DELETION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Continue without saving?.
        /// </summary>
        public static string CONTINUE_WITHOUT_SAVING
        {
            get { return ResourceManager.GetString("CONTINUE_WITHOUT_SAVING", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Control Network.
        /// </summary>
        public static string CONTROL_NETWORK
        {
            get { return ResourceManager.GetString("CONTROL_NETWORK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ControlUnit {0}.
        /// </summary>
        public static string CONTROL_UNIT_COMMENT
        {
            get { return ResourceManager.GetString("CONTROL_UNIT_COMMENT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Control Units.
        /// </summary>
        public static string CONTROL_UNITS
        {
            get { return ResourceManager.GetString("CONTROL_UNITS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatic Configuration.
        /// </summary>
        public static string ControlUnitConfiguration_AUTOMATIC_CONFIGURATION
        {
            get { return ResourceManager.GetString("ControlUnitConfiguration_AUTOMATIC_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device Configuration.
        /// </summary>
        public static string ControlUnitConfiguration_DEVICE_CONFIGURATION
        {
            get { return ResourceManager.GetString("ControlUnitConfiguration_DEVICE_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edition and Accessory Configuration.
        /// </summary>
        public static string ControlUnitConfiguration_EDITION_AND_ACCESSORY_CONFIGURATION
        {
            get { return ResourceManager.GetString("ControlUnitConfiguration_EDITION_AND_ACCESSORY_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Count&lt;br/&gt;Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_COUNT_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_COUNT_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telefast Cables.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_ANA_TELEFAST
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_ANA_TELEFAST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_ANA_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_ANA_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Count Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_COUNT_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_COUNT_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Telefast Cables.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_DIG_TELEFAST
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_DIG_TELEFAST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_DIG_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_DIG_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nominal Cordsets.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_NOM_CORDSET
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_NOM_CORDSET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rack Cordsets.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_RACK_CORDSET
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_RACK_CORDSET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_SSI_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_GROUPNAME_SSI_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_NO_ACCESSORY
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_NO_ACCESSORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nominal Cordsets.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_NOM_CORDSET
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_NOM_CORDSET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rack Cordsets.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_RACK_CORDSET
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_RACK_CORDSET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_SSI_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_SSI_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terminal Block.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORIES_SELECT_TERMINALBLOCK
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORIES_SELECT_TERMINALBLOCK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cable group for {0}.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORY_CABLE_GROUP_NAME
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORY_CABLE_GROUP_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 3m.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORY_CABLE_LENGTH
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORY_CABLE_LENGTH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configure this accessory..
        /// </summary>
        public static string ControlUnitEdition_ACCESSORY_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORY_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nominal Cordset.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORY_NOM_CORDSET
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORY_NOM_CORDSET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to N°{0}: {1}.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORY_TYPE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORY_TYPE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to X-Bus Cable.
        /// </summary>
        public static string ControlUnitEdition_ACCESSORY_X_BUS_CABLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_ACCESSORY_X_BUS_CABLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply to selected Accessories.
        /// </summary>
        public static string ControlUnitEdition_APPLY_TO_SELECTED_ACCESSORIES
        {
            get { return ResourceManager.GetString("ControlUnitEdition_APPLY_TO_SELECTED_ACCESSORIES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}...
        /// </summary>
        public static string ControlUnitEdition_CABLE_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_CABLE_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to default profile ({0}).
        /// </summary>
        public static string ControlUnitEdition_DEFAULT_PROFILE_NAME
        {
            get { return ResourceManager.GetString("ControlUnitEdition_DEFAULT_PROFILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory.
        /// </summary>
        public static string ControlUnitEdition_DG_Accessory
        {
            get { return ResourceManager.GetString("ControlUnitEdition_DG_Accessory", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to External Ref.
        /// </summary>
        public static string ControlUnitEdition_DG_ExternalRef
        {
            get { return ResourceManager.GetString("ControlUnitEdition_DG_ExternalRef", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Module.
        /// </summary>
        public static string ControlUnitEdition_DG_Module
        {
            get { return ResourceManager.GetString("ControlUnitEdition_DG_Module", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rack or Drop.
        /// </summary>
        public static string ControlUnitEdition_DG_RackOrDrop
        {
            get { return ResourceManager.GetString("ControlUnitEdition_DG_RackOrDrop", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to local devices.
        /// </summary>
        public static string ControlUnitEdition_LOCAL_AREA
        {
            get { return ResourceManager.GetString("ControlUnitEdition_LOCAL_AREA", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration has been modified for this car manager. Do you want to save it?.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_CONF_MODIFIED
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_CONF_MODIFIED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration modified.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_CONF_MODIFIED_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_CONF_MODIFIED_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create a new Control Unit?.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_CREATE_ACTION
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_CREATE_ACTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New confirmation.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_CREATE_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_CREATE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import a new Control Unit?.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_IMPORT_ACTION
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_IMPORT_ACTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import confirmation.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_IMPORT_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_IMPORT_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modifications on the current configuration will be lost. Do you want to continue?.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_LOOSE_CURR_CONF_QUESTION
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_LOOSE_CURR_CONF_QUESTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selecting all products may take up to a few minutes. Do you want to proceed?.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_SELECT_ALL
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_SELECT_ALL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string ControlUnitEdition_MSG_CONFIRM_SELECT_ALL_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CONFIRM_SELECT_ALL_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No CPU selected. Please select one..
        /// </summary>
        public static string ControlUnitEdition_MSG_CREATE_CPU_NOT_SELECTED
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CREATE_CPU_NOT_SELECTED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creation error.
        /// </summary>
        public static string ControlUnitEdition_MSG_CREATE_ERROR_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CREATE_ERROR_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creation not performed..
        /// </summary>
        public static string ControlUnitEdition_MSG_CREATE_NOT_PERFORMED
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_CREATE_NOT_PERFORMED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Error.
        /// </summary>
        public static string ControlUnitEdition_MSG_IMPORT_ERROR_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_IMPORT_ERROR_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected XML file doesn't exist..
        /// </summary>
        public static string ControlUnitEdition_MSG_IMPORT_FILE_NOT_EXIST
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_IMPORT_FILE_NOT_EXIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No file selected. Please select one..
        /// </summary>
        public static string ControlUnitEdition_MSG_IMPORT_NO_FILE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_IMPORT_NO_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creation not performed..
        /// </summary>
        public static string ControlUnitEdition_MSG_IMPORT_NOT_PERFORMED
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_IMPORT_NOT_PERFORMED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The CPU selected is an obsolete one. This may impact the configuration of the control unit. Do you w.
        /// </summary>
        public static string ControlUnitEdition_MSG_OBSOLETE_CPU
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_OBSOLETE_CPU", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string ControlUnitEdition_MSG_OBSOLETE_CPU_TITLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_MSG_OBSOLETE_CPU_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No editor field.
        /// </summary>
        public static string ControlUnitEdition_NO_ACCESSORY_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_NO_ACCESSORY_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No accessory editor is available.
        /// </summary>
        public static string ControlUnitEdition_NO_ACCESSORY_EDITOR_IS_AVAILABLE
        {
            get { return ResourceManager.GetString("ControlUnitEdition_NO_ACCESSORY_EDITOR_IS_AVAILABLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No available accessory matches with the criteria.
        /// </summary>
        public static string ControlUnitEdition_NO_AVAILABLE_ACCESSORY
        {
            get { return ResourceManager.GetString("ControlUnitEdition_NO_AVAILABLE_ACCESSORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Refine with selected accessories only.
        /// </summary>
        public static string ControlUnitEdition_REFINE_SELECTED_ACCESSORIES
        {
            get { return ResourceManager.GetString("ControlUnitEdition_REFINE_SELECTED_ACCESSORIES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to remote devices.
        /// </summary>
        public static string ControlUnitEdition_REMOTE_AREA
        {
            get { return ResourceManager.GetString("ControlUnitEdition_REMOTE_AREA", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove selected accessories.
        /// </summary>
        public static string ControlUnitEdition_REMOVE_SELECTED_ACCESSORIES
        {
            get { return ResourceManager.GetString("ControlUnitEdition_REMOVE_SELECTED_ACCESSORIES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No cable selected..
        /// </summary>
        public static string ControlUnitEdition_TELEFAST_CABLE_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_TELEFAST_CABLE_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected cordset implies {0} inputs.
        /// </summary>
        public static string ControlUnitEdition_TELEFAST_INPUT_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_TELEFAST_INPUT_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected cordset implies {0} inputs and {1} outputs.
        /// </summary>
        public static string ControlUnitEdition_TELEFAST_MIXT_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_TELEFAST_MIXT_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected cordset implies {0} outputs.
        /// </summary>
        public static string ControlUnitEdition_TELEFAST_OUTPUT_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_TELEFAST_OUTPUT_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No terminal block selected..
        /// </summary>
        public static string ControlUnitEdition_TERMINAL_BLOCK_20_PINS_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_TERMINAL_BLOCK_20_PINS_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No terminal block selected..
        /// </summary>
        public static string ControlUnitEdition_TERMINAL_BLOCK_28_PINS_EDITOR_FIELD
        {
            get { return ResourceManager.GetString("ControlUnitEdition_TERMINAL_BLOCK_28_PINS_EDITOR_FIELD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configure this Control Unit..
        /// </summary>
        public static string ControlUnitEdition_UNITY_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("ControlUnitEdition_UNITY_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during conversion. Conversion process stopped..
        /// </summary>
        public static string CONVERSION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("CONVERSION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during conversion process..
        /// </summary>
        public static string CONVERSION_OK_MESSAGE
        {
            get { return ResourceManager.GetString("CONVERSION_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during conversion process..
        /// </summary>
        public static string CONVERSION_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("CONVERSION_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CPU Selection.
        /// </summary>
        public static string CPU_SELECTION
        {
            get { return ResourceManager.GetString("CPU_SELECTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CPU Selection:.
        /// </summary>
        public static string CPUSelection
        {
            get { return ResourceManager.GetString("CPUSelection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create New Control Unit.
        /// </summary>
        public static string CREATE_NEW_CONTROL_UNIT
        {
            get { return ResourceManager.GetString("CREATE_NEW_CONTROL_UNIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Criteria.
        /// </summary>
        public static string CRITERIA
        {
            get { return ResourceManager.GetString("CRITERIA", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string DELETION_CONFIRMATION
        {
            get { return ResourceManager.GetString("DELETION_CONFIRMATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string DESCRIPTION
        {
            get { return ResourceManager.GetString("DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string DEVICE
        {
            get { return ResourceManager.GetString("DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bus edition for control unit {0}.
        /// </summary>
        public static string DEVICE_BUS_EDITION_FOR_CONTROL_UNIT_X
        {
            get { return ResourceManager.GetString("DEVICE_BUS_EDITION_FOR_CONTROL_UNIT_X", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bus Infrastructure Profile.
        /// </summary>
        public static string DEVICE_BUS_INFRASTRUCTURE_PROFILE
        {
            get { return ResourceManager.GetString("DEVICE_BUS_INFRASTRUCTURE_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bus profile.
        /// </summary>
        public static string DEVICE_BUS_PROFILE
        {
            get { return ResourceManager.GetString("DEVICE_BUS_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device list.
        /// </summary>
        public static string DEVICE_LIST
        {
            get { return ResourceManager.GetString("DEVICE_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device profile list.
        /// </summary>
        public static string DEVICE_PROFILE_LIST
        {
            get { return ResourceManager.GetString("DEVICE_PROFILE_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit this bus.
        /// </summary>
        public static string DeviceBusConfiguration_BUS_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("DeviceBusConfiguration_BUS_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create profile.
        /// </summary>
        public static string DeviceBusConfiguration_CREATE_PROFILE
        {
            get { return ResourceManager.GetString("DeviceBusConfiguration_CREATE_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a bus.
        /// </summary>
        public static string DeviceBusConfiguration_NEW_BUS_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("DeviceBusConfiguration_NEW_BUS_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select profile.
        /// </summary>
        public static string DeviceBusConfiguration_SELECT_PROFILE
        {
            get { return ResourceManager.GetString("DeviceBusConfiguration_SELECT_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Devices.
        /// </summary>
        public static string DEVICES
        {
            get { return ResourceManager.GetString("DEVICES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Devices busses.
        /// </summary>
        public static string DEVICES_BUSES
        {
            get { return ResourceManager.GetString("DEVICES_BUSES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital Inputs.
        /// </summary>
        public static string DIGITAL_INPUTS
        {
            get { return ResourceManager.GetString("DIGITAL_INPUTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital Outputs.
        /// </summary>
        public static string DIGITAL_OUTPUTS
        {
            get { return ResourceManager.GetString("DIGITAL_OUTPUTS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.
        /// </summary>
        public static string DISCOUNT
        {
            get { return ResourceManager.GetString("DISCOUNT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ethernet.
        /// </summary>
        public static string ETHERNET
        {
            get { return ResourceManager.GetString("ETHERNET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string EXPORT
        {
            get { return ResourceManager.GetString("EXPORT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generate.
        /// </summary>
        public static string GENERATE
        {
            get { return ResourceManager.GetString("GENERATE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generate on Change.
        /// </summary>
        public static string GENERATE_ON_CHANGE
        {
            get { return ResourceManager.GetString("GENERATE_ON_CHANGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration Generation.
        /// </summary>
        public static string GENERATION
        {
            get { return ResourceManager.GetString("GENERATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation completed successfully.
        /// </summary>
        public static string GENERATION_COMPLETED_SUCCESSFULLY
        {
            get { return ResourceManager.GetString("GENERATION_COMPLETED_SUCCESSFULLY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation Error.
        /// </summary>
        public static string GENERATION_ERROR
        {
            get { return ResourceManager.GetString("GENERATION_ERROR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during configuration generation process..
        /// </summary>
        public static string GENERATION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("GENERATION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during configuration generation process..
        /// </summary>
        public static string GENERATION_OK_MESSAGE
        {
            get { return ResourceManager.GetString("GENERATION_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration Generation Required.
        /// </summary>
        public static string GENERATION_REQUIRED
        {
            get { return ResourceManager.GetString("GENERATION_REQUIRED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning(s).
        /// </summary>
        public static string GENERATION_WARNING
        {
            get { return ResourceManager.GetString("GENERATION_WARNING", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during configuration generation process..
        /// </summary>
        public static string GENERATION_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("GENERATION_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group by reference.
        /// </summary>
        public static string GROUP_BY_REFERENCE
        {
            get { return ResourceManager.GetString("GROUP_BY_REFERENCE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to HMI.
        /// </summary>
        public static string HMI
        {
            get { return ResourceManager.GetString("HMI", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string IMAGE
        {
            get { return ResourceManager.GetString("IMAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profiles (X).
        /// </summary>
        public static string IN_X_PROFILES
        {
            get { return ResourceManager.GetString("IN_X_PROFILES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Initialization Action'.
        /// </summary>
        public static string INITIALIZATION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("INITIALIZATION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Initialization Action'.
        /// </summary>
        public static string INITIALIZATION_OK_MESSAGE
        {
            get { return ResourceManager.GetString("INITIALIZATION_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Initialization Action'.
        /// </summary>
        public static string INITIALIZATION_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("INITIALIZATION_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string LANGUAGE
        {
            get { return ResourceManager.GetString("LANGUAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Load Action'.
        /// </summary>
        public static string LOAD_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("LOAD_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Load Action'.
        /// </summary>
        public static string LOAD_OK_MESSAGE
        {
            get { return ResourceManager.GetString("LOAD_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings are detected during Load action. Please check them in Application device generator log.
        /// </summary>
        public static string LOAD_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("LOAD_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        public static string LOADING
        {
            get { return ResourceManager.GetString("LOADING", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modbus.
        /// </summary>
        public static string MODBUS
        {
            get { return ResourceManager.GetString("MODBUS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No CPU selected. Please select one.
        /// </summary>
        public static string MSG_CREATE_CPU_NOT_SELECTED
        {
            get { return ResourceManager.GetString("MSG_CREATE_CPU_NOT_SELECTED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessories.
        /// </summary>
        public static string NAV_ACC
        {
            get { return ResourceManager.GetString("NAV_ACC", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string NAV_DEVICE
        {
            get { return ResourceManager.GetString("NAV_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string NAV_OPTION
        {
            get { return ResourceManager.GetString("NAV_OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string NAV_SETTINGS
        {
            get { return ResourceManager.GetString("NAV_SETTINGS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Validation.
        /// </summary>
        public static string NAV_VALID
        {
            get { return ResourceManager.GetString("NAV_VALID", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to To use the 'PlantStructure' module, configurations must be initialized and generated first..
        /// </summary>
        public static string NEED_TO_GENERATE_CONFIGURATION
        {
            get { return ResourceManager.GetString("NEED_TO_GENERATE_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network product type.
        /// </summary>
        public static string NETWORK_DEVICE_TYPE
        {
            get { return ResourceManager.GetString("NETWORK_DEVICE_TYPE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network infrastructure of control network.
        /// </summary>
        public static string NETWORK_INFRASTRUCTURE
        {
            get { return ResourceManager.GetString("NETWORK_INFRASTRUCTURE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Network profile.
        /// </summary>
        public static string NETWORK_PROFILE
        {
            get { return ResourceManager.GetString("NETWORK_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        public static string NEW
        {
            get { return ResourceManager.GetString("NEW", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'New Action'.
        /// </summary>
        public static string NEW_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("NEW_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'New Action'.
        /// </summary>
        public static string NEW_OK_MESSAGE
        {
            get { return ResourceManager.GetString("NEW_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New profile.
        /// </summary>
        public static string NEW_PROFILE
        {
            get { return ResourceManager.GetString("NEW_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'New Action'.
        /// </summary>
        public static string NEW_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("NEW_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string NO
        {
            get { return ResourceManager.GetString("NO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configurations haven't been initialized and generated yet. &lt;br/&gt;Click into Generate button if you wa.
        /// </summary>
        public static string NOT_GENERATED_YET
        {
            get { return ResourceManager.GetString("NOT_GENERATED_YET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessories edition is automatic. In order to refine and to be sure that the result is exact, you ca.
        /// </summary>
        public static string NOTIF_ACC
        {
            get { return ResourceManager.GetString("NOTIF_ACC", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options valid on control unit level are displayed here. Other options valid on other levels (plant l.
        /// </summary>
        public static string NOTIF_OPTION
        {
            get { return ResourceManager.GetString("NOTIF_OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string OPEN
        {
            get { return ResourceManager.GetString("OPEN", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Option.
        /// </summary>
        public static string OPTION
        {
            get { return ResourceManager.GetString("OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options list.
        /// </summary>
        public static string OPTION_LIST
        {
            get { return ResourceManager.GetString("OPTION_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        public static string OTHER
        {
            get { return ResourceManager.GetString("OTHER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add a control unit.
        /// </summary>
        public static string PlantEdition_ADD_CONTROL_UNIT
        {
            get { return ResourceManager.GetString("PlantEdition_ADD_CONTROL_UNIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number of areas: {0}.
        /// </summary>
        public static string PlantEdition_AREA_COUNT
        {
            get { return ResourceManager.GetString("PlantEdition_AREA_COUNT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Areas summaries.
        /// </summary>
        public static string PlantEdition_AREA_SUMMARIES
        {
            get { return ResourceManager.GetString("PlantEdition_AREA_SUMMARIES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Available channels.
        /// </summary>
        public static string PlantEdition_AVAILABLE_CHANNELS
        {
            get { return ResourceManager.GetString("PlantEdition_AVAILABLE_CHANNELS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner.
        /// </summary>
        public static string PlantEdition_COMMUNICATION_MODULES
        {
            get { return ResourceManager.GetString("PlantEdition_COMMUNICATION_MODULES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configured channels.
        /// </summary>
        public static string PlantEdition_CONFIGURED_CHANNELS
        {
            get { return ResourceManager.GetString("PlantEdition_CONFIGURED_CHANNELS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit this control unit.
        /// </summary>
        public static string PlantEdition_CONTROL_UNIT_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("PlantEdition_CONTROL_UNIT_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Devices summaries.
        /// </summary>
        public static string PlantEdition_DEVICE_SUMMARIES
        {
            get { return ResourceManager.GetString("PlantEdition_DEVICE_SUMMARIES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duplicate this control unit.
        /// </summary>
        public static string PlantEdition_DUPLICATE_CONTROL_UNIT
        {
            get { return ResourceManager.GetString("PlantEdition_DUPLICATE_CONTROL_UNIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit this control unit.
        /// </summary>
        public static string PlantEdition_EDIT_CONTROL_UNIT
        {
            get { return ResourceManager.GetString("PlantEdition_EDIT_CONTROL_UNIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expert Modules.
        /// </summary>
        public static string PlantEdition_EXPERT_MODULES
        {
            get { return ResourceManager.GetString("PlantEdition_EXPERT_MODULES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No device configured.
        /// </summary>
        public static string PlantEdition_NO_DEVICE_CONFIGURED
        {
            get { return ResourceManager.GetString("PlantEdition_NO_DEVICE_CONFIGURED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power Consumption.
        /// </summary>
        public static string PlantEdition_POWER_CONSUMPTION
        {
            get { return ResourceManager.GetString("PlantEdition_POWER_CONSUMPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all control units.
        /// </summary>
        public static string PlantEdition_REMOVE_ALL_CONTROL_UNIT
        {
            get { return ResourceManager.GetString("PlantEdition_REMOVE_ALL_CONTROL_UNIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove this control unit.
        /// </summary>
        public static string PlantEdition_REMOVE_CONTROL_UNIT
        {
            get { return ResourceManager.GetString("PlantEdition_REMOVE_CONTROL_UNIT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the control unit {0}?.
        /// </summary>
        public static string PlantEdition_REMOVE_CONTROL_UNIT_CONFIRMATION
        {
            get { return ResourceManager.GetString("PlantEdition_REMOVE_CONTROL_UNIT_CONFIRMATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory.
        /// </summary>
        public static string ProductSelector_ACCESSORY
        {
            get { return ResourceManager.GetString("ProductSelector_ACCESSORY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory list.
        /// </summary>
        public static string ProductSelector_ACCESSORY_LIST
        {
            get { return ResourceManager.GetString("ProductSelector_ACCESSORY_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add...
        /// </summary>
        public static string ProductSelector_ADD
        {
            get { return ResourceManager.GetString("ProductSelector_ADD", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string ProductSelector_ADD_TO_BASKET
        {
            get { return ResourceManager.GetString("ProductSelector_ADD_TO_BASKET", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to APPLY...
        /// </summary>
        public static string ProductSelector_APPLY
        {
            get { return ResourceManager.GetString("ProductSelector_APPLY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string ProductSelector_CANCEL
        {
            get { return ResourceManager.GetString("ProductSelector_CANCEL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot load catalog..
        /// </summary>
        public static string ProductSelector_CANNOT_LOAD_CATALOG
        {
            get { return ResourceManager.GetString("ProductSelector_CANNOT_LOAD_CATALOG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Catalog.
        /// </summary>
        public static string ProductSelector_CATALOG
        {
            get { return ResourceManager.GetString("ProductSelector_CATALOG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Catalog Choice.
        /// </summary>
        public static string ProductSelector_CATALOG_CHOICE
        {
            get { return ResourceManager.GetString("ProductSelector_CATALOG_CHOICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PSx Product Selector load error.
        /// </summary>
        public static string ProductSelector_CATALOG_ERROR
        {
            get { return ResourceManager.GetString("ProductSelector_CATALOG_ERROR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string ProductSelector_CONFIRMATION
        {
            get { return ResourceManager.GetString("ProductSelector_CONFIRMATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Create.
        /// </summary>
        public static string ProductSelector_CREATE
        {
            get { return ResourceManager.GetString("ProductSelector_CREATE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Criteria.
        /// </summary>
        public static string ProductSelector_CRITERIA
        {
            get { return ResourceManager.GetString("ProductSelector_CRITERIA", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete...
        /// </summary>
        public static string ProductSelector_DELETE
        {
            get { return ResourceManager.GetString("ProductSelector_DELETE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string ProductSelector_DESCRIPTION
        {
            get { return ResourceManager.GetString("ProductSelector_DESCRIPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string ProductSelector_DEVICE
        {
            get { return ResourceManager.GetString("ProductSelector_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device list.
        /// </summary>
        public static string ProductSelector_DEVICE_LIST
        {
            get { return ResourceManager.GetString("ProductSelector_DEVICE_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.
        /// </summary>
        public static string ProductSelector_DISCOUNT
        {
            get { return ResourceManager.GetString("ProductSelector_DISCOUNT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error(s).
        /// </summary>
        public static string ProductSelector_ERRORS
        {
            get { return ResourceManager.GetString("ProductSelector_ERRORS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export...
        /// </summary>
        public static string ProductSelector_EXPORT
        {
            get { return ResourceManager.GetString("ProductSelector_EXPORT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string ProductSelector_IMAGE
        {
            get { return ResourceManager.GetString("ProductSelector_IMAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The profile name entered contains invalid characters(\ : |/ * &lt; &gt; "). Please enter another name.
        /// </summary>
        public static string ProductSelector_INVALID_PROFILE_NAME
        {
            get { return ResourceManager.GetString("ProductSelector_INVALID_PROFILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string ProductSelector_LANGUAGE
        {
            get { return ResourceManager.GetString("ProductSelector_LANGUAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessories.
        /// </summary>
        public static string ProductSelector_NAV_ACC
        {
            get { return ResourceManager.GetString("ProductSelector_NAV_ACC", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string ProductSelector_NAV_DEVICE
        {
            get { return ResourceManager.GetString("ProductSelector_NAV_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string ProductSelector_NAV_OPTION
        {
            get { return ResourceManager.GetString("ProductSelector_NAV_OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string ProductSelector_NAV_SETTINGS
        {
            get { return ResourceManager.GetString("ProductSelector_NAV_SETTINGS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Validation.
        /// </summary>
        public static string ProductSelector_NAV_VALID
        {
            get { return ResourceManager.GetString("ProductSelector_NAV_VALID", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to New...
        /// </summary>
        public static string ProductSelector_NEW
        {
            get { return ResourceManager.GetString("ProductSelector_NEW", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string ProductSelector_NO
        {
            get { return ResourceManager.GetString("ProductSelector_NO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No available criteria.
        /// </summary>
        public static string ProductSelector_NO_AVAILABLE_CRITERIA
        {
            get { return ResourceManager.GetString("ProductSelector_NO_AVAILABLE_CRITERIA", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No product.
        /// </summary>
        public static string ProductSelector_NO_PRODUCT
        {
            get { return ResourceManager.GetString("ProductSelector_NO_PRODUCT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product not available for the current combination of criteria.
        /// </summary>
        public static string ProductSelector_NOTAVAILABLE
        {
            get { return ResourceManager.GetString("ProductSelector_NOTAVAILABLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessories edition is automatic. In order to refine and to be sure that the result is exact, you ca.
        /// </summary>
        public static string ProductSelector_NOTIF_ACC
        {
            get { return ResourceManager.GetString("ProductSelector_NOTIF_ACC", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Options valid on control unit level are displayed here. Other options valid on other levels (plant l.
        /// </summary>
        public static string ProductSelector_NOTIF_OPTION
        {
            get { return ResourceManager.GetString("ProductSelector_NOTIF_OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This product is obsolete. If you select it, some issues could be detected in system configuration..
        /// </summary>
        public static string ProductSelector_OBSOLETE
        {
            get { return ResourceManager.GetString("ProductSelector_OBSOLETE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open...
        /// </summary>
        public static string ProductSelector_OPEN
        {
            get { return ResourceManager.GetString("ProductSelector_OPEN", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Option.
        /// </summary>
        public static string ProductSelector_OPTION
        {
            get { return ResourceManager.GetString("ProductSelector_OPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Option list.
        /// </summary>
        public static string ProductSelector_OPTION_LIST
        {
            get { return ResourceManager.GetString("ProductSelector_OPTION_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product list.
        /// </summary>
        public static string ProductSelector_PRODUCT_LIST
        {
            get { return ResourceManager.GetString("ProductSelector_PRODUCT_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select one profile in the list..
        /// </summary>
        public static string ProductSelector_PROFILE_MENU_TOOLTIP
        {
            get { return ResourceManager.GetString("ProductSelector_PROFILE_MENU_TOOLTIP", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile name.
        /// </summary>
        public static string ProductSelector_PROFILE_NAME
        {
            get { return ResourceManager.GetString("ProductSelector_PROFILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter a name for the profile.
        /// </summary>
        public static string ProductSelector_PROFILE_NOT_NAMED
        {
            get { return ResourceManager.GetString("ProductSelector_PROFILE_NOT_NAMED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile name.
        /// </summary>
        public static string ProductSelector_PROFILE_RENAMING_DIALOG_CAPTION
        {
            get { return ResourceManager.GetString("ProductSelector_PROFILE_RENAMING_DIALOG_CAPTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter a new name :.
        /// </summary>
        public static string ProductSelector_PROFILE_RENAMING_PROMPT
        {
            get { return ResourceManager.GetString("ProductSelector_PROFILE_RENAMING_PROMPT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile selection.
        /// </summary>
        public static string ProductSelector_PROFILE_SELECTION
        {
            get { return ResourceManager.GetString("ProductSelector_PROFILE_SELECTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reference.
        /// </summary>
        public static string ProductSelector_REFERENCE
        {
            get { return ResourceManager.GetString("ProductSelector_REFERENCE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ECAD model.
        /// </summary>
        public static string ProductSelector_REFERENCE_COLUMN
        {
            get { return ResourceManager.GetString("ProductSelector_REFERENCE_COLUMN", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all filters.
        /// </summary>
        public static string ProductSelector_REMOVE_ALL_FILTERS
        {
            get { return ResourceManager.GetString("ProductSelector_REMOVE_ALL_FILTERS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rename...
        /// </summary>
        public static string ProductSelector_RENAME
        {
            get { return ResourceManager.GetString("ProductSelector_RENAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Require(s).
        /// </summary>
        public static string ProductSelector_REQUIRE
        {
            get { return ResourceManager.GetString("ProductSelector_REQUIRE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string ProductSelector_SAVE
        {
            get { return ResourceManager.GetString("ProductSelector_SAVE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save error : {0}.
        /// </summary>
        public static string ProductSelector_SAVE_ERROR
        {
            get { return ResourceManager.GetString("ProductSelector_SAVE_ERROR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The profile name :{0}{1} already exists, Do you want to overwrite it ?.
        /// </summary>
        public static string ProductSelector_SAVE_EXIST_QUESTION
        {
            get { return ResourceManager.GetString("ProductSelector_SAVE_EXIST_QUESTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The selection has changed, do you want to save it as a new profile ?.
        /// </summary>
        public static string ProductSelector_SAVE_QUESTION
        {
            get { return ResourceManager.GetString("ProductSelector_SAVE_QUESTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string ProductSelector_SELECT
        {
            get { return ResourceManager.GetString("ProductSelector_SELECT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected criteria.
        /// </summary>
        public static string ProductSelector_SELECTED_CRITERIA
        {
            get { return ResourceManager.GetString("ProductSelector_SELECTED_CRITERIA", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selection.
        /// </summary>
        public static string ProductSelector_SELECTION
        {
            get { return ResourceManager.GetString("ProductSelector_SELECTION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string ProductSelector_SETTINGS
        {
            get { return ResourceManager.GetString("ProductSelector_SETTINGS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show price.
        /// </summary>
        public static string ProductSelector_SHOWPRICE
        {
            get { return ResourceManager.GetString("ProductSelector_SHOWPRICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test.
        /// </summary>
        public static string ProductSelector_TEST
        {
            get { return ResourceManager.GetString("ProductSelector_TEST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string ProductSelector_TOTAL
        {
            get { return ResourceManager.GetString("ProductSelector_TOTAL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid.
        /// </summary>
        public static string ProductSelector_VALID
        {
            get { return ResourceManager.GetString("ProductSelector_VALID", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid.
        /// </summary>
        public static string ProductSelector_VALID_TEXT
        {
            get { return ResourceManager.GetString("ProductSelector_VALID_TEXT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string ProductSelector_YES
        {
            get { return ResourceManager.GetString("ProductSelector_YES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profibus.
        /// </summary>
        public static string PROFIBUS
        {
            get { return ResourceManager.GetString("PROFIBUS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Profile name.
        /// </summary>
        public static string PROFILE_NAME
        {
            get { return ResourceManager.GetString("PROFILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product Selector.
        /// </summary>
        public static string PSX_PRODUCT_SELECTOR_TITLE
        {
            get { return ResourceManager.GetString("PSX_PRODUCT_SELECTOR_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reference construction helper :&lt;br /&gt;Hover your mouse over interactive parts of the reference to get.
        /// </summary>
        public static string REFERENCE
        {
            get { return ResourceManager.GetString("REFERENCE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove all filters.
        /// </summary>
        public static string REMOVE_ALL_FILTERS
        {
            get { return ResourceManager.GetString("REMOVE_ALL_FILTERS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SAVE.
        /// </summary>
        public static string SAVE
        {
            get { return ResourceManager.GetString("SAVE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Save Action'.
        /// </summary>
        public static string SAVE_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SAVE_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error during 'Save Action'.
        /// </summary>
        public static string SAVE_OK_MESSAGE
        {
            get { return ResourceManager.GetString("SAVE_OK_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save required.
        /// </summary>
        public static string SAVE_REQUIRED
        {
            get { return ResourceManager.GetString("SAVE_REQUIRED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Save Action'.
        /// </summary>
        public static string SAVE_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SAVE_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string SE_PSxSizer_APPLY
        {
            get { return ResourceManager.GetString("SE_PSxSizer_APPLY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Builder. Configuration.
        /// </summary>
        public static string SE_PSxSizer_BUILDER_CONFIGURATION
        {
            get { return ResourceManager.GetString("SE_PSxSizer_BUILDER_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Builder. Setup.
        /// </summary>
        public static string SE_PSxSizer_BUILDER_MAIN
        {
            get { return ResourceManager.GetString("SE_PSxSizer_BUILDER_MAIN", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Builder. Project Settings.
        /// </summary>
        public static string SE_PSxSizer_BUILDER_PROJECT_SETTINGS
        {
            get { return ResourceManager.GetString("SE_PSxSizer_BUILDER_PROJECT_SETTINGS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Builder. Quotation.
        /// </summary>
        public static string SE_PSxSizer_BUILDER_QUOTATION
        {
            get { return ResourceManager.GetString("SE_PSxSizer_BUILDER_QUOTATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Builder. CPU module settings.
        /// </summary>
        public static string SE_PSxSizer_BUILDER_SCREEN_CONTROLLER
        {
            get { return ResourceManager.GetString("SE_PSxSizer_BUILDER_SCREEN_CONTROLLER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SE_PSxSizer_CANCEL
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CANCEL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Check Action'.
        /// </summary>
        public static string SE_PSxSizer_CHECK_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CHECK_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Check Action'.
        /// </summary>
        public static string SE_PSxSizer_CHECK_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CHECK_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Close Action'.
        /// </summary>
        public static string SE_PSxSizer_CLOSE_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CLOSE_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Close Action'.
        /// </summary>
        public static string SE_PSxSizer_CLOSE_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CLOSE_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string SE_PSxSizer_CONFIRMATION_MESSAGE_TITLE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONFIRMATION_MESSAGE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner. Accessory editor.
        /// </summary>
        public static string SE_PSxSizer_CONTROLLER_ACCESSORY_EDITOR
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONTROLLER_ACCESSORY_EDITOR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner. Automatic Edition.
        /// </summary>
        public static string SE_PSxSizer_CONTROLLER_AUTOCONFIGURATION
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONTROLLER_AUTOCONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner. Bill of material.
        /// </summary>
        public static string SE_PSxSizer_CONTROLLER_BILL_OF_MATERIAL
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONTROLLER_BILL_OF_MATERIAL", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner. Configuration editor.
        /// </summary>
        public static string SE_PSxSizer_CONTROLLER_CONFIGURATION_EDITOR
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONTROLLER_CONFIGURATION_EDITOR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during conversion. Conversion process stopped..
        /// </summary>
        public static string SE_PSxSizer_CONVERSION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONVERSION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during conversion process..
        /// </summary>
        public static string SE_PSxSizer_CONVERSION_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_CONVERSION_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to exit? All unsaved data will be lost..
        /// </summary>
        public static string SE_PSxSizer_EXIT_CONFIRMATION_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_EXIT_CONFIRMATION_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exit error:.
        /// </summary>
        public static string SE_PSxSizer_EXIT_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_EXIT_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exit error.
        /// </summary>
        public static string SE_PSxSizer_EXIT_ERROR_MESSAGE_TITLE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_EXIT_ERROR_MESSAGE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Exit Action'.
        /// </summary>
        public static string SE_PSxSizer_EXIT_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_EXIT_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A fatal error happen. Process stopped.  (&lt;b&gt;Message details:&lt;/b&gt; {0}).
        /// </summary>
        public static string SE_PSxSizer_FATAL_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_FATAL_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error handled.
        /// </summary>
        public static string SE_PSxSizer_FATAL_ERROR_MESSAGE_TITLE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_FATAL_ERROR_MESSAGE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during configuration generation process..
        /// </summary>
        public static string SE_PSxSizer_GENERATION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_GENERATION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during configuration generation process..
        /// </summary>
        public static string SE_PSxSizer_GENERATION_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_GENERATION_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initialization Error.
        /// </summary>
        public static string SE_PSxSizer_INIT_ERROR_MESSAGE_TITLE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_INIT_ERROR_MESSAGE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Initialization Action'.
        /// </summary>
        public static string SE_PSxSizer_INITIALIZATION_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_INITIALIZATION_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Initialization Action'.
        /// </summary>
        public static string SE_PSxSizer_INITIALIZATION_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_INITIALIZATION_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Load Action'.
        /// </summary>
        public static string SE_PSxSizer_LOAD_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_LOAD_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Load Error.
        /// </summary>
        public static string SE_PSxSizer_LOAD_ERROR_MESSAGE_TITLE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_LOAD_ERROR_MESSAGE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings are detected. Please check them in Application device generator log window..
        /// </summary>
        public static string SE_PSxSizer_LOAD_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_LOAD_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to All unsaved data will be lost. Do you want to proceed?.
        /// </summary>
        public static string SE_PSxSizer_NEW_APPLICATION_CONFIRMATION_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_NEW_APPLICATION_CONFIRMATION_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'New Action'.
        /// </summary>
        public static string SE_PSxSizer_NEW_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_NEW_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'New Action'.
        /// </summary>
        public static string SE_PSxSizer_NEW_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_NEW_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project information.
        /// </summary>
        public static string SE_PSxSizer_PROJECT_INFORMATION
        {
            get { return ResourceManager.GetString("SE_PSxSizer_PROJECT_INFORMATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some errors detected during 'Save Action'.
        /// </summary>
        public static string SE_PSxSizer_SAVE_ERROR_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_SAVE_ERROR_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save Error.
        /// </summary>
        public static string SE_PSxSizer_SAVE_ERROR_MESSAGE_TITLE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_SAVE_ERROR_MESSAGE_TITLE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Some warnings detected during 'Save Action'.
        /// </summary>
        public static string SE_PSxSizer_SAVE_WARNING_MESSAGE
        {
            get { return ResourceManager.GetString("SE_PSxSizer_SAVE_WARNING_MESSAGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string SE_PSxSizer_SETTINGSX
        {
            get { return ResourceManager.GetString("SE_PSxSizer_SETTINGSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Network profile for control unit {0}.
        /// </summary>
        public static string SELECTED_NETWORK_PROFILE
        {
            get { return ResourceManager.GetString("SELECTED_NETWORK_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software profile.
        /// </summary>
        public static string SOFTWARE_PROFILE
        {
            get { return ResourceManager.GetString("SOFTWARE_PROFILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to M258_VersatilePlus;BMXP34_16DI_VersatilePlus.
        /// </summary>
        public static string String1
        {
            get { return ResourceManager.GetString("String1", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unity device not used..
        /// </summary>
        public static string UNITY_NOT_USED
        {
            get { return ResourceManager.GetString("UNITY_NOT_USED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string UNKOWN
        {
            get { return ResourceManager.GetString("UNKOWN", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use Unity for control unit {0}.
        /// </summary>
        public static string USE_UNITY_FOR_CONTROL_UNIT_X
        {
            get { return ResourceManager.GetString("USE_UNITY_FOR_CONTROL_UNIT_X", resourceCulture); }
        }
    }
}
