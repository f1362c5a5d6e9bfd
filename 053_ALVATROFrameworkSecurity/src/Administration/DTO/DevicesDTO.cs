using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject DevicesDTO
    /// </summary>
    [DataContract]
    public class DevicesDTO
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        [DataMember]
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        [DataMember]
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the parent device id.
        /// </summary>
        /// <value>The parent device id.</value>
        [DataMember]
        public Guid? ParentDeviceId { get; set; }

        /// <summary>
        /// Gets or sets the device model id.
        /// </summary>
        /// <value>The device model id.</value>
        [DataMember]
        public Guid? DeviceModelId { get; set; }

        /// <summary>
        /// Gets or sets the address ip.
        /// </summary>
        /// <value>The address ip.</value>
        [DataMember]
        public string AddressIp { get; set; }

        /// <summary>
        /// Gets or sets the address port.
        /// </summary>
        /// <value>The address port.</value>
        [DataMember]
        public int AddressPort { get; set; }

        /// <summary>
        /// Gets or sets the last modification date.
        /// </summary>
        /// <value>The last modification date.</value>
        [DataMember]
        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [DataMember]
        public Guid UserId { get; set; }
    }
}
