namespace ALVATRO.Framework.Security.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Entities;

    /// <summary>
    /// Entity to represent Permission.
    /// </summary>
    [Serializable]
    [DataContract]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Design concern")]
    public class RolePermissionEntity : IRolePermissionEntity
    {
        /// <summary>The role id.</summary>
        [DataMember]
        public Guid RoleId { get; set; }

        /// <summary>Permission ID (marks the unique permission).</summary>
        [DataMember]
        public Guid PermissionId { get; set; }

        /// <summary>Unique identifier for the permission (required for inheritance of permission).</summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>Unique identifier for any entity.</summary>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>Name of the permission.</summary>
        [DataMember]
        public string PermissionName { get; set; }

        /// <summary>Default value for the permission.</summary>
        [DataMember]
        public bool DefaultValue { get; set; }

        /// <summary>The description about permission.</summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>Store the permission value.</summary>
        [DataMember]
        public int PermissionValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RolePermissionEntity"/> class.
        /// </summary>
        public RolePermissionEntity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RolePermissionEntity"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        public RolePermissionEntity(int id)
        {
            // Only Id is set. RoleId and PermissionId stay Guid.Empty, and the strings stay null.
            this.Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RolePermissionEntity"/> class.
        /// </summary>
        /// <param name="permissionId">The permission id.</param>
        /// <param name="id">The id.</param>
        public RolePermissionEntity(Guid permissionId, int id)
        {
            // RoleId stays Guid.Empty.
            this.PermissionId = permissionId;
            this.Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RolePermissionEntity"/> class.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        /// <param name="permissionId">The permission id.</param>
        /// <param name="id">The id.</param>
        /// <param name="description">The description.</param>
        /// <param name="permissionValue">The permission value.</param>
        public RolePermissionEntity(Guid roleId, Guid permissionId, int id, string description, int permissionValue)
        {
            // PermissionName, DefaultValue and Guid are not set here and keep their defaults:
            // null, false and Guid.Empty.
            this.PermissionId = permissionId;
            this.Id = id;
            this.Description = description;
            this.RoleId = roleId;
            this.PermissionValue = permissionValue;
        }
    }
}
