namespace ALVATRO.Framework.Security.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ALVATRO.ToolPattern.Security.Entities;

    /// <summary>
    /// Entity for user role.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserRoleEntity : IUserRoleEntity
    {
        /// <summary>
        /// The private setter means RoleId is set only by the id-taking constructors or by
        /// deserialization. Otherwise it is Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid RoleId { get; private set; }
        
        /// <summary>Gets or sets a name of the role.</summary>
        /// <value>The name of the role.</value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Gets or sets the description of the role.</summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the entitlements for this role.
        /// </summary>
        /// <value>The ets collection.</value>
        [DataMember]
        public ICollection<IEtsEntity> EtsCollection { get; set; }

        /// <summary>
        /// Gets or sets the validity.
        /// </summary>
        /// <value>
        /// The validity.
        /// </value>
        [DataMember]
        public ICollection<IRoleValidityEntity> Validity { get; set; }

        /// <summary>
        /// Gets or sets the scope id in role.
        /// </summary>
        /// <value>The scope id in role.</value>
        [DataMember]
        public Guid? ScopeIdInRole { get; set; }

        /// <summary>
        /// Gets or sets the permission strategy.
        /// </summary>
        /// <value>The permission strategy.</value>
        [DataMember]
        public int? PermissionStrategy { get; set; }

        /// <summary>Initializes a new instance of the <see cref="UserRoleEntity"/> class.</summary>
        public UserRoleEntity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRoleEntity"/> class.
        /// </summary>
        /// <param name="roleName">
        /// The role name.
        /// </param>
        /// <param name="ets">
        /// The ets name.
        /// </param>
        public UserRoleEntity(string roleName, params IEtsEntity[] ets)
        {
            // RoleId stays Guid.Empty. The ets are copied into a new list, so calling with no ets
            // gives an empty list, while an explicit null array throws.
            this.Name = roleName;
            this.EtsCollection = new List<IEtsEntity>(ets);
        }
 
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRoleEntity"/> class.
        /// </summary>
        /// <param name="roleId">
        /// The role unique identifier.
        /// </param>
        /// <param name="roleName">
        /// The role name.
        /// </param>
        /// <param name="ets">
        /// The ets.
        /// </param>
        public UserRoleEntity(Guid roleId, string roleName, params IEtsEntity[] ets)
        {
            this.RoleId = roleId;
            this.Name = roleName;
            this.EtsCollection = new List<IEtsEntity>(ets);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRoleEntity"/> class.
        /// </summary>
        /// <param name="roleId">
        /// The role Id.
        /// </param>
        /// <param name="roleName">
        /// The role name.
        /// </param>
        /// <param name="scopeId">
        /// The scope id.
        /// </param>
        /// <param name="permissionStrategy">The permission strategy.</param>
        /// <param name="ets">
        /// The ets.
        /// </param>
        public UserRoleEntity(Guid roleId, string roleName, Guid? scopeId, int? permissionStrategy, params IEtsEntity[] ets)
        {
            this.RoleId = roleId;
            this.Name = roleName;
            this.ScopeIdInRole = scopeId;
            // EtsCollection is always a new list. Later changes to the passed array do not affect
            // it.
            this.EtsCollection = new List<IEtsEntity>(ets);
            this.PermissionStrategy = permissionStrategy;
        }

        /// <summary>
        /// Compares the current entity and a given object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>The <see cref="bool"/> true if two objects are same, else false</returns>
        public override bool Equals(object obj)
        {
            // Any IRoleEntity compares equal when both ToString results match. Id, scope, strategy
            // and entitlements are ignored, and the comparison is ordinal and case-sensitive.
            var role = obj as IRoleEntity;
            if (role != null)
            {
                return string.Equals(this.ToString(), role.ToString());
            }

            // Objects that are not IRoleEntity fall back to reference equality.
            return base.Equals(obj);
        }

        /// <summary>
        /// Return the string (name) of the role entity.
        /// </summary>
        /// <returns> The <see cref="string"/> denotes the name of the entity</returns>
        public override string ToString()
        {
            // Equals and GetHashCode rely on this returning Name, so changing it changes equality.
            return this.Name;
        }

        /// <summary>
        /// Returns hash code for the current entity.
        /// </summary>
        /// <returns>The <see cref="int"/> denotes the hash code of the object.</returns>
        public override int GetHashCode()
        {
            // A null name hashes like an empty one, so two roles with null names get the same
            // hash.
            return (this.ToString() ?? string.Empty).GetHashCode();
        }
    }
}
