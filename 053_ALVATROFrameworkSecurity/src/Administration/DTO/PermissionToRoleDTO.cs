using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject PermissionToRoleDTO
    /// </summary>
    [DataContract]
    public class PermissionToRoleDTO
    {
        /// <summary>
        /// Gets or sets the permission id.
        /// </summary>
        /// <value>The permission id.</value>
        [DataMember]
        public Guid PermissionId { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>The role id.</value>
        [DataMember]
        public Guid RoleId { get; set; }

        /// <summary>
        /// Gets or sets the scope id.
        /// </summary>
        /// <value>The scope id.</value>
        [DataMember]
        public Guid? ScopeId { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [DataMember]
        public int Value { get; set; }
    }
}
