using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject RightToRoleDTO
    /// </summary>
    [DataContract]
    public class RightToRoleDTO
    {
        /// <summary>
        /// Gets or sets the right id.
        /// </summary>
        /// <value>The right id.</value>
        [DataMember]
        public Guid RightId { get; set; }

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
