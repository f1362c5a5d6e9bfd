using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security.Entities;
using Requires = ALVATRO.ToolPattern.Requires;

namespace ALVATRO.Framework.Security.Entities
{
    /// <summary>
    /// Default permission implementation. 
    /// </summary>
    [Serializable]
    [DataContract]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Design concern")]
    public class PermissionEntity : IPermissionEntity
    {
        /// <summary>
        /// Permission guid. 
        /// </summary>
        [DataMember]
        public Guid PermissionId { get; set; }

        /// <summary>
        /// Permission type. 
        /// </summary>
        [DataMember]
        public Int32 Id { get; set; }

        /// <summary>
        /// Permission type. 
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Permission name. 
        /// </summary>
        [DataMember]
        public String PermissionName { get; set; }

        /// <summary>
        /// Default permission value (immutable). 
        /// </summary>
        [DataMember]
        public Boolean DefaultValue { get; set; }

        /// <summary>
        /// Permission description. 
        /// </summary>
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// Default constructor required for DataContractSerializer, or other implementations using
        /// object initializers, etc
        /// </summary>
        public PermissionEntity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PermissionEntity class
        /// </summary>
        /// <param name="id">Permission id</param>
        public PermissionEntity(Int32 id)
        {       
            // Only Id is set. PermissionId, Guid, PermissionName and Description keep their
            // defaults, and DefaultValue stays false.
            Id = id;
        }
       
        /// <summary>
        /// Initializes a new instance of the PermissionEntity class
        /// </summary>
        /// <param name="permissionId">Permission guid</param>
        /// <param name="id">Permission id</param>
        public PermissionEntity(Guid permissionId, int id)
        {
            // Guid is a separate member from PermissionId and is not set here.
            PermissionId = permissionId;
            Id = id;
        }

        /// <summary>
        /// Initializes a new instance of the PermissionEntity class
        /// </summary>
        /// <param name="permissionId">Permission guid</param>
        /// <param name="id">Permission id</param>
        /// <param name="description">Permission description</param>
        public PermissionEntity(Guid permissionId, int id, string description)
        {
            // No constructor sets PermissionName, Guid or DefaultValue. They must be assigned
            // afterwards, for example through an object initializer.
            PermissionId = permissionId;
            Id = id;
            Description = description;
        }
    }
}
