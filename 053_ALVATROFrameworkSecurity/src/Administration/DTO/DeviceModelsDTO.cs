using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject DeviceModelsDTO
    /// </summary>
    [DataContract]
    public class DeviceModelsDTO
    {
        /// <summary>
        /// Gets or sets the device model id.
        /// </summary>
        /// <value>The device model id.</value>
        [DataMember]
        public Guid DeviceModelId { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [DataMember]
        public string Type { get; set; }


        /// <summary>
        /// Gets or sets the firmware.
        /// </summary>
        /// <value>The firmware.</value>
        [DataMember]
        public string Firmware { get; set; }

        /// <summary>
        /// Gets or sets the ets id.
        /// </summary>
        /// <value>The ets id.</value>
        [DataMember]
        public Guid? EtsId { get; set; }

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
