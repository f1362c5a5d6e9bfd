namespace MELSALIO.PSxBuilder.Resources
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EventTranslations_EN
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MELSALIO.PSxBuilder.Resources.EventTranslations_EN", typeof(EventTranslations_EN).Assembly);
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
        ///   Looks up a localized string similar to Error Is raised at Converter initialization..
        /// </summary>
        public static string ERROR_AT_INITIALIZATION
        {
            get { return ResourceManager.GetString("ERROR_AT_INITIALIZATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not add bus master in dictionary.
        /// </summary>
        public static string ERROR_ID_CANNOT_ADD_BUS_MASTER_IN_DICTIONARY
        {
            get { return ResourceManager.GetString("ERROR_ID_CANNOT_ADD_BUS_MASTER_IN_DICTIONARY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to load default accessories for this rack.
        /// </summary>
        public static string ERROR_ID_CANNOT_LOAD_DEFAULT_PRODUCT_ACCESSORIES
        {
            get { return ResourceManager.GetString("ERROR_ID_CANNOT_LOAD_DEFAULT_PRODUCT_ACCESSORIES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to open Acrobat Reader.
        /// </summary>
        public static string ERROR_ID_CANNOT_OPEN_ACROBAT_READER
        {
            get { return ResourceManager.GetString("ERROR_ID_CANNOT_OPEN_ACROBAT_READER", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can not open expert tool project file.
        /// </summary>
        public static string ERROR_ID_CANNOT_OPEN_EXPERT_TOOL_PROJECT_FILE
        {
            get { return ResourceManager.GetString("ERROR_ID_CANNOT_OPEN_EXPERT_TOOL_PROJECT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot replace the first rack with a local CPU with another CPU Type..
        /// </summary>
        public static string ERROR_ID_CANNOT_REPLACE_FIRST_RACK
        {
            get { return ResourceManager.GetString("ERROR_ID_CANNOT_REPLACE_FIRST_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to can not retrieve list of bus master to create dictionary.
        /// </summary>
        public static string ERROR_ID_CANNOT_RETRIEVE_LIST_OF_BUS_MASTER_IN_CATALOG
        {
            get { return ResourceManager.GetString("ERROR_ID_CANNOT_RETRIEVE_LIST_OF_BUS_MASTER_IN_CATALOG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Expert Tool found an error during analyze, please correct it and retry to apply the ET model..
        /// </summary>
        public static string ERROR_ID_EXPERT_TOOL_FOUND_AN_ERROR_DURING_ANALYZE
        {
            get { return ResourceManager.GetString("ERROR_ID_EXPERT_TOOL_FOUND_AN_ERROR_DURING_ANALYZE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error Is raised at Converter initialization..
        /// </summary>
        public static string ERROR_ID_INTERNAL_ERROR
        {
            get { return ResourceManager.GetString("ERROR_ID_INTERNAL_ERROR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No CPU detected in configuration.
        /// </summary>
        public static string ERROR_ID_NO_CPU_DETECTED_IN_CONFIGURATION
        {
            get { return ResourceManager.GetString("ERROR_ID_NO_CPU_DETECTED_IN_CONFIGURATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No remote master module could be created for this CPU.
        /// </summary>
        public static string ERROR_ID_NO_REMOTE_MASTER_MODULE_COULD_BE_CREATED
        {
            get { return ResourceManager.GetString("ERROR_ID_NO_REMOTE_MASTER_MODULE_COULD_BE_CREATED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PDM could not be added during generation.
        /// </summary>
        public static string ERROR_ID_PDM_COULD_NOT_BE_ADDED_DURING_GENERATION
        {
            get { return ResourceManager.GetString("ERROR_ID_PDM_COULD_NOT_BE_ADDED_DURING_GENERATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to no reference found in catalog for %1.
        /// </summary>
        public static string ERROR_ID_REFERENCE_NOT_FOUND_IN_CATALOG
        {
            get { return ResourceManager.GetString("ERROR_ID_REFERENCE_NOT_FOUND_IN_CATALOG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to STB Island Length to too long.
        /// </summary>
        public static string ERROR_ID_STB_ISLAND_LENGTH_IS_TOO_LONG
        {
            get { return ResourceManager.GetString("ERROR_ID_STB_ISLAND_LENGTH_IS_TOO_LONG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to STB island can manage only %1 CANOpen devices.
        /// </summary>
        public static string ERROR_ID_STB_ISLAND_MAX_CANOPEN_DEVICE
        {
            get { return ResourceManager.GetString("ERROR_ID_STB_ISLAND_MAX_CANOPEN_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to STB Island Module number is too important.
        /// </summary>
        public static string ERROR_ID_STB_ISLAND_MODULE_NUMBER_IS_TOO_IMPORTANT
        {
            get { return ResourceManager.GetString("ERROR_ID_STB_ISLAND_MODULE_NUMBER_IS_TOO_IMPORTANT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to unable to create new unity Project.
        /// </summary>
        public static string ERROR_ID_UNITY_CANNOT_CREATE_PROJECT
        {
            get { return ResourceManager.GetString("ERROR_ID_UNITY_CANNOT_CREATE_PROJECT", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to UnityPro is not ready to receive XEF, please check UnityPro state.
        /// </summary>
        public static string ERROR_ID_UNITYPRO_NOT_READY
        {
            get { return ResourceManager.GetString("ERROR_ID_UNITYPRO_NOT_READY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to can not add device.
        /// </summary>
        public static string ERROR_MSG_CANNOT_ADD_DEVICE
        {
            get { return ResourceManager.GetString("ERROR_MSG_CANNOT_ADD_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to device %1 was not added in Unity because there is no alternative reference in catalogue.
        /// </summary>
        public static string ERROR_MSG_DEVICE_NOT_ADDED_IN_UNITY_BECAUSE_NO_ALTERNATIVE_REFERENCE
        {
            get { return ResourceManager.GetString("ERROR_MSG_DEVICE_NOT_ADDED_IN_UNITY_BECAUSE_NO_ALTERNATIVE_REFERENCE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generation Error.
        /// </summary>
        public static string ERROR_MSG_GENERATION_ERR
        {
            get { return ResourceManager.GetString("ERROR_MSG_GENERATION_ERR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unity Error.
        /// </summary>
        public static string ERROR_MSG_GENERIC_UNITY
        {
            get { return ResourceManager.GetString("ERROR_MSG_GENERIC_UNITY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Internal error %1.
        /// </summary>
        public static string ERROR_MSG_INTERNAL_ERR
        {
            get { return ResourceManager.GetString("ERROR_MSG_INTERNAL_ERR", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minimum remote rack  number of the selected local rack is too high.
        /// </summary>
        public static string ERROR_MSG_MINIMUM_REMOTE_RACK_NUMBER_TOO_HIGH
        {
            get { return ResourceManager.GetString("ERROR_MSG_MINIMUM_REMOTE_RACK_NUMBER_TOO_HIGH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No accessory has been generated.
        /// </summary>
        public static string ERROR_MSG_NO_ACCESSORY_HAS_BEEN_GENERATED
        {
            get { return ResourceManager.GetString("ERROR_MSG_NO_ACCESSORY_HAS_BEEN_GENERATED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No accessory has been generated.
        /// </summary>
        public static string ERROR_MSG_NO_CONFIGURATION_HAS_BEEN_GENERATED
        {
            get { return ResourceManager.GetString("ERROR_MSG_NO_CONFIGURATION_HAS_BEEN_GENERATED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CABLE and EXTENSION need a XBE1000 module to be used. No free slot available in configuration.
        /// </summary>
        public static string ERROR_MSG_NO_FREE_SLOT_FOR_XBE1000_MODULE
        {
            get { return ResourceManager.GetString("ERROR_MSG_NO_FREE_SLOT_FOR_XBE1000_MODULE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is no power supply which power more that %1 Watts.
        /// </summary>
        public static string ERROR_MSG_NO_POWER_SUPPLY_ENOUGH
        {
            get { return ResourceManager.GetString("ERROR_MSG_NO_POWER_SUPPLY_ENOUGH", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Remote IO for the selected CPU.
        /// </summary>
        public static string ERROR_MSG_NO_REMOTE_IO_FOR_SELECTED_CPU
        {
            get { return ResourceManager.GetString("ERROR_MSG_NO_REMOTE_IO_FOR_SELECTED_CPU", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spare Slot percent on the %1 rack is too big.
        /// </summary>
        public static string ERROR_MSG_SPARE_SLOT_PERCENT_TOO_BIG
        {
            get { return ResourceManager.GetString("ERROR_MSG_SPARE_SLOT_PERCENT_TOO_BIG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ethernet device not allowed for network stb interfaces %1..
        /// </summary>
        public static string ERROR_MSG_STB_DEVICE_NOT_ALLOWED_FOR_NETWORK_INTERFACE
        {
            get { return ResourceManager.GetString("ERROR_MSG_STB_DEVICE_NOT_ALLOWED_FOR_NETWORK_INTERFACE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Island Length too large.
        /// </summary>
        public static string ERROR_MSG_STB_ISLAND_LENGTH_TOO_LARGE
        {
            get { return ResourceManager.GetString("ERROR_MSG_STB_ISLAND_LENGTH_TOO_LARGE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No inter segment cable configured.
        /// </summary>
        public static string ERROR_MSG_STB_NO_INTER_SEGMENT_CABLE_CONFIGURED
        {
            get { return ResourceManager.GetString("ERROR_MSG_STB_NO_INTER_SEGMENT_CABLE_CONFIGURED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many CANopen device on the STB Island..
        /// </summary>
        public static string ERROR_MSG_STB_TOO_MANY_CANOPEN_DEVICES
        {
            get { return ResourceManager.GetString("ERROR_MSG_STB_TOO_MANY_CANOPEN_DEVICES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many module in the STB Island.
        /// </summary>
        public static string ERROR_MSG_STB_TOO_MANY_MODULES
        {
            get { return ResourceManager.GetString("ERROR_MSG_STB_TOO_MANY_MODULES", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: Too many analogic IO ({1}) allowed in STB Island: STB Island can manage {2} analogic IO for the.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_ANALOGIC_IO
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_ANALOGIC_IO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many ASI modules (max 4) defined on rack {0}.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_ASI_MODULES_DEFINED
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_ASI_MODULES_DEFINED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many devices defined.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many drops BME attached on the local CPU rack.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many drops BME attached on the remote CPU rack.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many drops attached on the remote CPU rack.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE_FOR_CPU_ON_REMOTE
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE_FOR_CPU_ON_REMOTE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many device on ethernet racks.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE_ON_ETHERNET_RACKS
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE_ON_ETHERNET_RACKS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many devices on the local rack.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE_ON_LOCAL_RACK
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE_ON_LOCAL_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many drops attached on the secondary CPU rack.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DEVICE_ON_REMOTE
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DEVICE_ON_REMOTE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many discretes IO (max 63896) included spare IO..
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_DISCRETE_IO
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_DISCRETE_IO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many Ethernet IO (max 20k bit + 4k words input  + 20k bit + 4k words output. Current value for r.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_ETHERNET_IO
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_ETHERNET_IO", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many modules are defined on the STB Island. Remove one..
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_MODULES_DEFINED
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_MODULES_DEFINED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are too many remote racks.
        /// </summary>
        public static string ERROR_MSG_TOO_MANY_REMOTE_RACK
        {
            get { return ResourceManager.GetString("ERROR_MSG_TOO_MANY_REMOTE_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to %1.
        /// </summary>
        public static string ERROR_MSG_UNITY_BLOCKING_WARNING
        {
            get { return ResourceManager.GetString("ERROR_MSG_UNITY_BLOCKING_WARNING", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to unknown tag in xml converter file.
        /// </summary>
        public static string ERROR_MSG_UNKNOWN_TAG_IN_XML_FILE
        {
            get { return ResourceManager.GetString("ERROR_MSG_UNKNOWN_TAG_IN_XML_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upper rack limit has been reached.
        /// </summary>
        public static string ERROR_MSG_UPPER_RACK_LIMIT_REACHED
        {
            get { return ResourceManager.GetString("ERROR_MSG_UPPER_RACK_LIMIT_REACHED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to  Only letters without accent, figures and underscore are allowed .
        /// </summary>
        public static string NOTIFICATION_USE_ONLY_ALLOWED_CHARACTERS
        {
            get { return ResourceManager.GetString("NOTIFICATION_USE_ONLY_ALLOWED_CHARACTERS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to device was not added in Unity.
        /// </summary>
        public static string WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY
        {
            get { return ResourceManager.GetString("WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to drop was not added in Unity.
        /// </summary>
        public static string WARNING_ID_DROP_NOT_ADDED_IN_UNITY
        {
            get { return ResourceManager.GetString("WARNING_ID_DROP_NOT_ADDED_IN_UNITY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to rack not added in Unity.
        /// </summary>
        public static string WARNING_ID_RACK_NOT_ADDED_IN_UNITY
        {
            get { return ResourceManager.GetString("WARNING_ID_RACK_NOT_ADDED_IN_UNITY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to %1 has an older considered version than the Unity Version..
        /// </summary>
        public static string WARNING_MSG_ALTERNATIVE_REFERENCE_OLDER_THAN_UNITY
        {
            get { return ResourceManager.GetString("WARNING_MSG_ALTERNATIVE_REFERENCE_OLDER_THAN_UNITY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device  %1 is not added in list, because no right slot can be found for this device. [DIS Option on .
        /// </summary>
        public static string WARNING_MSG_DEVICE_DIS_NOT_ADDED_IN_LIST
        {
            get { return ResourceManager.GetString("WARNING_MSG_DEVICE_DIS_NOT_ADDED_IN_LIST", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to no reference found in catalog for %1, keep it in xef.
        /// </summary>
        public static string WARNING_MSG_DEVICE_NOT_IN_CATALOG
        {
            get { return ResourceManager.GetString("WARNING_MSG_DEVICE_NOT_IN_CATALOG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to device is not added in list, because it was dedected in several options in catalog. Need a more uppe.
        /// </summary>
        public static string WARNING_MSG_DEVICE_USED_FOR_SEVERAL_OPTIONS
        {
            get { return ResourceManager.GetString("WARNING_MSG_DEVICE_USED_FOR_SEVERAL_OPTIONS", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to drop was not added in Unity.
        /// </summary>
        public static string WARNING_MSG_DROP_NOT_ADDED_IN_UNITY
        {
            get { return ResourceManager.GetString("WARNING_MSG_DROP_NOT_ADDED_IN_UNITY", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ethernet rack is selected, warning this limit the number of remote racks..
        /// </summary>
        public static string WARNING_MSG_ETHERNET_RACK_IS_SELECTED
        {
            get { return ResourceManager.GetString("WARNING_MSG_ETHERNET_RACK_IS_SELECTED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Higher consumption power supply is selected, warning can not support of reseau.
        /// </summary>
        public static string WARNING_MSG_HIGHER_POWERSUPPLY_SELECTED
        {
            get { return ResourceManager.GetString("WARNING_MSG_HIGHER_POWERSUPPLY_SELECTED", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to slot not free to add device.
        /// </summary>
        public static string WARNING_MSG_SLOT_NOT_FREE_TO_ADD_DEVICE
        {
            get { return ResourceManager.GetString("WARNING_MSG_SLOT_NOT_FREE_TO_ADD_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spare slot is not possible on this local rack.
        /// </summary>
        public static string WARNING_MSG_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK
        {
            get { return ResourceManager.GetString("WARNING_MSG_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spare slot is not possible on this Remote rack.
        /// </summary>
        public static string WARNING_MSG_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK
        {
            get { return ResourceManager.GetString("WARNING_MSG_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Too many drops defined.
        /// </summary>
        public static string WARNING_MSG_TOO_MANY_DEVICE
        {
            get { return ResourceManager.GetString("WARNING_MSG_TOO_MANY_DEVICE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to %1 above the maximum.
        /// </summary>
        public static string WARNING_WRONG_PRIVILEDGES
        {
            get { return ResourceManager.GetString("WARNING_WRONG_PRIVILEDGES", resourceCulture); }
        }
    }
}
