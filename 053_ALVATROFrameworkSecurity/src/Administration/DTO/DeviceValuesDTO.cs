using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject DeviceValuesDTO
    /// </summary>
    [DataContract]
    public class DeviceValuesDTO
    {
        /// <summary>
        /// Gets or sets the device value id.
        /// </summary>
        /// <value>The device value id.</value>
        [DataMember]
        public Guid DeviceValueId { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        [DataMember]
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the device key id.
        /// </summary>
        /// <value>The device key id.</value>
        [DataMember]
        public Guid DeviceKeyId { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [DataMember]
        public string Value { get; set; }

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
