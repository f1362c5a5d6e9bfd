using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject DeviceKeysDTO
    /// </summary>
    [DataContract]
    public class DeviceKeysDTO
    {
        /// <summary>
        /// Gets or sets the device key id.
        /// </summary>
        /// <value>The device key id.</value>
        [DataMember]
        public Guid DeviceKeyId { get; set; }

        /// <summary>
        /// Gets or sets the device model id.
        /// </summary>
        /// <value>The device model id.</value>
        [DataMember]
        public Guid DeviceModelId { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the default.
        /// </summary>
        /// <value>The default.</value>
        [DataMember]
        public string Default { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [DataMember]
        public string Type { get; set; }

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
