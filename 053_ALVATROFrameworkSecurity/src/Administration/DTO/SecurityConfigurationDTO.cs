using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject SecurityConfigurationDTO
    /// </summary>
    [DataContract]
    public class SecurityConfigurationDTO
    {
        /// <summary>
        /// Gets or sets the security configuration id.
        /// </summary>
        /// <value>The security configuration id.</value>
        [DataMember]
        public Guid SecurityConfigurationId { get; set; }

        /// <summary>
        /// Gets or sets the scope id.
        /// </summary>
        /// <value>The scope id.</value>
        [DataMember]
        public Guid? ScopeId { get; set; }

        /// <summary>
        /// Gets or sets the last modification date.
        /// </summary>
        /// <value>The last modification date.</value>
        [DataMember]
        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// Gets or sets the last modification user id.
        /// </summary>
        /// <value>The last modification user id.</value>
        [DataMember]
        public Guid LastModificationUserId { get; set; }

        /// <summary>
        /// Gets or sets the name of the scope security version.
        /// </summary>
        /// <value>The name of the scope security version.</value>
        [DataMember]
        public string ScopeSecurityVersionName { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        [DataMember]
        public int GlobalVersion { get; set; }

        /// <summary>
        /// Gets or sets the user version.
        /// </summary>
        /// <value>The user version.</value>
        [DataMember]
        public int UserVersion { get; set; }

        /// <summary>
        /// Gets or sets the role version.
        /// </summary>
        /// <value>The role version.</value>
        [DataMember]
        public int RoleVersion { get; set; }

        /// <summary>
        /// Gets or sets the permission version.
        /// </summary>
        /// <value>The permission version.</value>
        [DataMember]
        public int PermissionVersion { get; set; }

        /// <summary>
        /// Gets or sets the security policy version.
        /// </summary>
        /// <value>The security policy version.</value>
        [DataMember]
        public int SecurityPolicyVersion { get; set; }
    }
}
