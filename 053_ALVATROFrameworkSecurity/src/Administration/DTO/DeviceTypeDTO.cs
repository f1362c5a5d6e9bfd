using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject DeviceTypeDTO
    /// </summary>
    [DataContract]
    public class DeviceTypeDTO
    {
        /// <summary>
        /// Gets or sets the device type id.
        /// </summary>
        /// <value>The device type id.</value>
        [DataMember]
        public Guid DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        [DataMember]
        public string DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the device firmware.
        /// </summary>
        /// <value>The device firmware.</value>
        [DataMember]
        public string DeviceFirmware { get; set; }
    }
}
