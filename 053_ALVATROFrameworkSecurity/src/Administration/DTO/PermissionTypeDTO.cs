using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject PermissionTypeDTO
    /// </summary>
    [DataContract]
    public class PermissionTypeDTO
    {
        /// <summary>
        /// Gets or sets the permission type id.
        /// </summary>
        /// <value>The permission type id.</value>
        [DataMember]
        public Guid PermissionTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the permission type.
        /// </summary>
        /// <value>The name of the permission type.</value>
        [DataMember]
        public string PermissionTypeName { get; set; }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the permission type values.
        /// </summary>
        /// <value>The permission type values.</value>
        [DataMember]
        public PermissionTypeValueDTO[] PermissionTypeValues { get; set; }
    }
}
