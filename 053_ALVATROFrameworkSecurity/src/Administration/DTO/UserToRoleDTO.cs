using System;
using System.Runtime.Serialization;
using ALVATRO.Framework.Security.Administration.DTO;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject UserToRoleDTO
    /// </summary>
    [DataContract]
    public class UserToRoleDTO
    {
        /// <summary>
        /// Gets or sets the user to role id.
        /// </summary>
        /// <value>The user to role id.</value>
        [DataMember]
        public Guid UserToRoleId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [DataMember]
        public Guid? UserId { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>The role id.</value>
        [DataMember]
        public Guid? RoleId { get; set; }

        /// <summary>
        /// Gets or sets the scope id.
        /// </summary>
        /// <value>The scope id.</value>
        [DataMember]
        public Guid? ScopeId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is inherited.
        /// </summary>
        /// <value><c>true</c> if this instance is inherited; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsInherited { get; set; }
    }
}
