/*
 * Collects the failure messages of a network bus validation, logging each one as it is recorded,
 * and exposes them as one joined string next to a pass/fail flag and a device count. The constants
 * are the message texts, and those containing {0} are format templates to fill with a bus name,
 * profile name, catalog or limit before they are passed to AddError.
 */
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Validation
{
    public class BusValidationError : IBusValidationError
    {
        #region constants
        public const string CONTROL_UNIT_NULL = "The control unit is empty.";
        public const string CANNOT_LOAD_CATALOG = "Cannot load catalog {0}";
        public const string BUS_LIST_NULL = "Network bus list is empty";
        public const string BUS_ADD_ERROR = "Error happened when adding network bus: {0}.";
        public const string BUS_DELETE_ERROR = "Error happened when removing network bus: {0}.";
        public const string BUS_NAME_NOT_UNIQUE = "A network bus has already the following name : {0}.";
        public const string BUS_NULL = "Cannot associate a network bus.";
        public const string BUS_FROM_NAME_NULL = "The bus {0} is not in Network bus list.";
        public const string BUSMASTER_IS_NOT_SET = "Bus master is not set. Please assign one or add a communication module.";
        public const string BUSMASTER_UPDATE_ERROR = "Error happened when updating communication module of network bus : {0}.";
        public const string GATEWAY_UPDATE_ERROR = "Error happened when renaming Ethernet bus {0} in a gateway.";
        public const string GATEWAY_BUSNAME_UNKNOWN = "Can't find {0} in network bus list.";
        public const string BUSMASTER_AVAILABLE_AREAS_NULL = "No bus master module is available.";
        public const string BUSMASTER_AVAILABLE_MODULES_NULL = "No bus master module is available in {0} area.";
        public const string BUSMASTER_AREA_NULL = "No area defined";
        public const string DEVICE_LIST_NULL = "Device list is empty.";
        public const string DEVICE_ADD_ERROR = "Error happen on adding operation of profile: {0}.";
        public const string DEVICE_DELETE_ERROR = "Error happen on removing operation of profile: {0}.";
        public const string DEVICE_UPDATE_ERROR = "Error happen on updating operation of profile list on network bus: {0}.";
        /// <summary>
        /// The three device-count texts differ only in which limit was exceeded: the local one, the
        /// local one reached through gateway networks, or the master module's.
        /// </summary>
        public const string DEVICE_COUNT_OVER_LOCAL_LIMIT = "Device count is over local limit ({0}).";
        public const string DEVICE_COUNT_TROUGH_GATEWAY_OVER_LOCAL_LIMIT = "Device count is over local limit ({0}) due to gateway network(s).";
        public const string DEVICE_COUNT_OVER_MASTER_MODULE_LIMIT = "Device count is over the master module limit ({0}).";
        public const string PROFILE_INEXISTANT = "Cant find profile name: {0}.";
        public const string PROFILE_NULL = "Cant find that profile.";
        #endregion
        
        private List<string> _messages;
        public bool Result { get; set; }
        public int DeviceCount { get; set; }

        /// <summary>
        /// Read from the application context when the object is created, which happens before the
        /// constructor body runs.
        /// </summary>
        private MELSALIO.Common.Interface.Application.ILogger logger = ApplicationContext.Logger;
        
        public BusValidationError()
        {
            // A new instance starts as passing with no messages, and DeviceCount starts at -1, a
            // value no real device count can take.
            Result = true;
            DeviceCount = -1;
            _messages = new List<string>();
        }

        /// <summary>
        /// Recording a message leaves Result unchanged, so a caller must set Result to false itself
        /// to mark the validation as failed.
        /// </summary>
        public void AddError(string error)
        {
            _messages.Add(error);
            logger.Debug(error);
        }

        public string Messages
        {
            get
            {
                // The guard is needed because Aggregate without a seed throws on an empty list. A
                // single message comes back unchanged, while messages "A" and "B" become "A\nB".
                if (_messages.Count > 0)
                {
                    return _messages.Aggregate((m1, m2) => m1 + '\n' + m2);
                }
                return string.Empty;
            }
        }
    }
}
