/*
 * Gives each error, warning, information and notification a fixed numeric code, grouped in blocks:
 * 0 for no error, 1004–1041 for errors, 1050–1064 for warnings, 2001–2004 for the UNITY block,
 * 3000–3001 for generation, 4000, 10000, 10501–10521 for the ALVATRO_At errors and 10522–10551 for
 * the ALVATRO_At warnings, infos and notifications. Every member carries an explicit value, so
 * reordering members never changes a code.
 */
namespace MELSALIO.Common.Interface.Application
{
    /// <summary>
    /// The underlying type is int, so a cast from a number that is not listed, such as
    /// (ErrorEnum)1001, gives an unnamed value that Enum.IsDefined reports as false.
    /// </summary>
    public enum ErrorEnum
    {
        #region Error

        /// <summary>
        /// Zero is also the default of an unset ErrorEnum field, so an unset code reads as no
        /// error.
        /// </summary>
        ERROR_ID_NO_ERR = 0,

        /// <summary>
        /// The first block starts at 1004, and 1001 to 1003 name nothing. A member written without
        /// a value takes the previous value plus one. Placed after this line it would get 1005 and
        /// share the code of ERROR_ID_TOO_MANY_DISCRETE_IO without any compiler error.
        /// </summary>
        ERROR_ID_INTERNAL_ERROR = 1004,

        ERROR_ID_TOO_MANY_DISCRETE_IO = 1005,

        ERROR_ID_TOO_MANY_ANALOGIC_IO = 1006,

        ERROR_ID_TOO_MANY_ETHERNET_IO = 1007,

        ERROR_ID_TOO_MANY_DEVICE = 1008,

        ERROR_ID_TOO_MANY_MODULES = 1009,

        ERROR_ID_TOO_MANY_DEVICE_ON_ETHERNET_RACKS = 1010,

        ERROR_ID_TOO_MANY_DEVICE_ON_REMOTE = 1011,

        ERROR_ID_TOO_MANY_DEVICE_FOR_CPU_ON_REMOTE = 1012,

        ERROR_ID_UNITYPRO_NOT_READY = 1013,

        ERROR_ID_SPARE_SLOT_PERCENT_TOO_BIG = 1014,

        ERROR_ID_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK = 1015,

        ERROR_ID_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK = 1016,

        ERROR_ID_UNITY_CANNOT_CREATE_PROJECT = 1017,

        ERROR_ID_NO_REMOTE_IO_FOR_SELECTED_CPU = 1018,

        ERROR_ID_MINIMUM_REMOTE_RACK_NUMBER_TOO_HIGH = 1019,

        ERROR_ID_TOO_MANY_REMOTE_RACK = 1020,

        ERROR_ID_NO_POWER_SUPPLY_ENOUGH = 1021,

        ERROR_ID_DEVICE_NOT_ADDED_IN_UNITY_BECAUSE_NO_ALTERNATIVE_REFERENCE = 1022,

        ERROR_ID_NO_CPU_DETECTED_IN_CONFIGURATION = 1023,

        ERROR_ID_CANNOT_REPLACE_FIRST_RACK = 1024,

        ERROR_ID_NO_REMOTE_MASTER_MODULE_COULD_BE_CREATED = 1025,

        ERROR_ID_EXPERT_TOOL_FOUND_AN_ERROR_DURING_ANALYZE = 1026,

        ERROR_ID_CANNOT_OPEN_EXPERT_TOOL_PROJECT_FILE = 1027,

        ERROR_ID_REFERENCE_NOT_FOUND_IN_CATALOG = 1028,

        ERROR_ID_TOO_MANY_ASI_MODULES = 1029,

        ERROR_ID_UPPER_RACK_LIMIT_REACHED = 1030,

        ERROR_ID_PDM_COULD_NOT_BE_ADDED_DURING_GENERATION = 1031,

        ERROR_ID_STB_ISLAND_LENGTH_IS_TOO_LONG = 1032,

        ERROR_ID_STB_ISLAND_MODULE_NUMBER_IS_TOO_IMPORTANT = 1033,

        ERROR_ID_STB_ISLAND_LENGTH_TOO_LARGE = 1034,

        ERROR_ID_STB_TOO_MANY_CANOPEN_DEVICES = 1035,

        ERROR_ID_STB_TOO_MANY_MODULES = 1036,

        ERROR_ID_STB_DEVICE_NOT_ALLOWED_FOR_NETWORK_INTERFACE = 1037,

        ERROR_ID_STB_NO_INTER_SEGMENT_CABLE_CONFIGURED = 1038,

        ERROR_ID_CANNOT_LOAD_DEFAULT_PRODUCT_ACCESSORIES = 1039,

        ERROR_ID_CANNOT_RETRIEVE_LIST_OF_BUS_MASTER_IN_CATALOG = 1040,

        /// <summary>
        /// This is the last code of the first error block. 1042 to 1049 are unassigned, which
        /// leaves room before the warnings begin at 1050.
        /// </summary>
        ERROR_ID_CANNOT_ADD_BUS_MASTER_IN_DICTIONARY = 1041,

        #endregion Error

        #region Warning

        /// <summary>
        /// Regions do not exist after compilation, so code that tells errors from warnings by
        /// number alone has to test the 1050–1064 range.
        /// </summary>
        WARNING_ID_UNKNOWN_TAG_IN_XML_FILE = 1050,

        WARNING_ID_TOO_MANY_DEVICE = 1051,

        WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK = 1052,

        WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK = 1053,

        WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY = 1054,

        WARNING_ID_RACK_NOT_ADDED_IN_UNITY = 1055,

        WARNING_ID_DROP_NOT_ADDED_IN_UNITY = 1056,

        WARNING_ID_DEVICE_DIS_NOT_ADDED_IN_LIST = 1057,

        WARNING_ID_ALTERNATIVE_REFERENCE_OLDER_THAN_UNITY = 1058,

        WARNING_ID_CPU_NOT_RUGGEDIZED = 1059,

        WARNING_ID_DEVICE_USED_FOR_SEVERAL_OPTIONS = 1060,

        WARNING_ID_DEVICE_NOT_IN_CATALOG = 1061,

        WARNING_ID_ETHERNET_RACK_IS_SELECTED = 1062,

        WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE = 1063,

        WARNING_ID_HIGHER_POWERSUPPLY_SELECTED = 1064,

        #endregion Warning

        #region UnityPro

        ERROR_ID_GENERIC_UNITY = 2001,

        ERROR_ID_GENERIC_UNITY_BLOCKING_WARNING = 2002,

        /// <summary>
        /// The Unity Pro driver gave up an operation: Unity Pro cannot be started in its state, or the call failed.
        /// </summary>
        COMPONENT_FORCED_TO_QUIT = 2003,

        /// <summary>
        /// The DTM catalog of Unity Pro could not be updated.
        /// </summary>
        UNITYERROR_UPDATE_DTMCATALOG_FAILURE = 2004,

        #endregion UnityPro

        #region Generation

        /// <summary>
        /// Generation codes start a new thousand at 3000, apart from the 1000 and 2000 blocks.
        /// </summary>
        ERROR_ID_GENERATION_ERR = 3000,

        ERROR_ID_NO_XAF = 3001,

        #endregion Generation

        #region NoAccessories

        ERROR_ID_NO_ACCESSORIES = 4000,

        #endregion NoAccessories

        #region Generic

        /// <summary>
        /// At 10000, ERROR_ID_GENERIC is below every ALVATRO_At code, which start at 10501.
        /// </summary>
        ERROR_ID_GENERIC = 10000,

        #endregion Generic

        #region ALVATRO_At Error

        /// <summary>
        /// Although named ERROR_ID_, this member opens the ALVATRO_At error block. Its ERROR_AT_
        /// codes follow one per step (initialization, new, open, save, close, exit and so on),
        /// running without gaps to 10521.
        /// </summary>
        ERROR_ID_GENERIC_NO_FREE_SLOT_FOR_XBE1000_MODULE = 10501,

        ERROR_AT_INITIALIZATION = 10502,

        ERROR_AT_NEW = 10503,

        ERROR_AT_OPEN = 10504,

        ERROR_AT_CONVERSION = 10505,

        ERROR_AT_SAVE = 10506,

        ERROR_AT_GENERATION = 10507,

        ERROR_AT_CHECK = 10508,

        ERROR_AT_CLOSE = 10509,

        ERROR_AT_START = 10510,

        ERROR_AT_STOP = 10511,

        ERROR_AT_EXIT = 10512,

        ERROR_NO_SERIALIZER_DEFINED = 10513,

        ERROR_CANNOT_DESERIALIZE = 10514,

        ERROR_CANNOT_SERIALIZE = 10515,

        ERROR_FILE_NOT_FOUND = 10516,

        ERROR_FILE_VERSION_TOO_HIGH = 10517,

        ERROR_FILE_VERSION_TOO_LOW = 10518,

        ERROR_FILE_BUSY = 10519,

        ERROR_AT_UNITY_CONFIGURATION = 10520,

        ERROR_AT_SCREEN_CHANGE = 10521,

        #endregion ALVATRO_At Error

        #region ALVATRO_At Warning

        /// <summary>
        /// Most WARNING_AT_ codes are their ERROR_AT_ counterpart plus 20 (ERROR_AT_NEW 10503,
        /// WARNING_AT_NEW 10523). START and STOP have no warning, so WARNING_AT_EXIT is 10530, only
        /// 18 above ERROR_AT_EXIT (10512).
        /// </summary>
        WARNING_AT_INITIALIZATION = 10522,

        WARNING_AT_NEW = 10523,

        WARNING_AT_OPEN = 10524,

        WARNING_AT_CONVERSION = 10525,

        WARNING_AT_SAVE = 10526,

        WARNING_AT_GENERATION = 10527,

        WARNING_AT_CHECK = 10528,

        WARNING_AT_CLOSE = 10529,

        WARNING_AT_EXIT = 10530,

        WARNING_POPUP_WINDOW_MUST_BE_CLOSED_BEFORE_CHANGING_FOCUS = 10531,

        /// <summary>
        /// This region also holds INFO_ and NOTIFICATION_ members, so the prefix, not the region,
        /// gives a code's kind.
        /// </summary>
        INFO_ACTION_TAKES_LONGER_THAN_EXPECTED = 10532,

        /// <summary>
        /// The NOTIFICATION_ codes that follow name steps and transitions (Init, Start, Open, Save,
        /// Close, GoUninitialized and so on) and run without gaps from 10533 to 10550.
        /// </summary>
        NOTIFICATION_General_Purpose = 10533,

        NOTIFICATION_CANNOT_CHANGE_STATE = 10534,

        NOTIFICATION_Init = 10535,

        NOTIFICATION_InitError = 10536,

        NOTIFICATION_GoInitialized = 10537,

        NOTIFICATION_Start = 10538,

        NOTIFICATION_GoWaitState = 10539,

        NOTIFICATION_OpenUI = 10540,

        NOTIFICATION_New = 10541,

        NOTIFICATION_Open = 10542,

        NOTIFICATION_Save = 10543,

        NOTIFICATION_Generate = 10544,

        NOTIFICATION_Check = 10545,

        NOTIFICATION_Close = 10546,

        NOTIFICATION_Stop = 10547,

        NOTIFICATION_Exit = 10548,

        NOTIFICATION_GoUninitialized = 10549,

        NOTIFICATION_DTMCatalog = 10550,

        #endregion ALVATRO_At Warning

        /// <summary>
        /// This member sits outside every region and takes the next free code after
        /// NOTIFICATION_DTMCatalog.
        /// </summary>
        NOTIFICATION_STATE_CHANGED = 10551,
    }
}
