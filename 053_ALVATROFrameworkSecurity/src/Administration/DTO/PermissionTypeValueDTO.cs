using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject PermissionTypeValueDTO
    /// </summary>
    [DataContract]
    public class PermissionTypeValueDTO
    {
        /// <summary>
        /// Gets or sets the permission type value id.
        /// </summary>
        /// <value>The permission type value id.</value>
        [DataMember]
        public Guid PermissionTypeValueId { get; set; }

        /// <summary>
        /// Gets or sets the permission type id.
        /// </summary>
        /// <value>The permission type id.</value>
        [DataMember]
        public Guid PermissionTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the permission type value.
        /// </summary>
        /// <value>The name of the permission type value.</value>
        [DataMember]
        public string PermissionTypeValueName { get; set; }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        /// <value>The order id.</value>
        [DataMember]
        public int OrderId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value><c>true</c> if this instance is default; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }
    }
}
