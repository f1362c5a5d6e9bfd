namespace ALVATRO.Framework.Security.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Security.Entities;

    /// <summary>
    /// Define ETS.
    /// </summary>
    [Serializable]
    [DataContract]
    public class EtsEntity : IEtsEntity
    {
        /// <summary>
        /// Define separator between ets name and ets permissions.
        /// </summary>
        private const char Separator = '/';

        /// <summary>
        /// Define separator between ets permissions.
        /// </summary>
        private const char PermissionSeparator = '|';

        /// <summary>
        /// Gets the unique ETS ID reflecting ETS name.
        /// </summary>
        [DataMember]
        public Guid EtsId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Guid of ETS entity
        /// </summary>
        /// <value>The GUID.</value>
        [DataMember]
        public Guid Guid
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the ETS is main.
        /// </summary>
        [DataMember]
        public bool Main
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating the name of the ETS.
        /// </summary>
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating the Id of the parent ETS.
        /// </summary>
        [DataMember]
        public Guid ParentEtsId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a description of ETS.
        /// </summary>
        [DataMember]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a collection of objectTypePermission
        /// </summary>
        [DataMember]
        public ICollection<IPermissionEntity> Permissions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a collection of lObjectTypeRolePermission
        /// </summary>
        [DataMember]
        public ICollection<IRolePermissionEntity> RolePermissions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a collection of IEtsEntity that shares the same ObjectTypeId
        /// </summary>
        [DataMember]
        public ICollection<IEtsEntity> EtsCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the EtsEntity class.
        /// </summary>
        public EtsEntity()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the EtsEntity class.
        /// </summary>
        /// <param name="etsId">
        /// The ets Id.
        /// </param>
        /// <param name="etsName">
        /// The ets name.
        /// </param>
        /// <param name="etsGuid">
        /// The ets Guid.
        /// </param>
        /// <param name="parentEtsId">
        /// The parent Ets Id.
        /// </param>
        /// <param name="permissions">
        /// Permission entities.
        /// </param>
        public EtsEntity(Guid etsId, string etsName, Guid etsGuid, Guid parentEtsId, params IPermissionEntity[] permissions)
        {
            this.EtsId = etsId;
            this.Name = etsName;
            this.Guid = etsGuid;
            this.ParentEtsId = parentEtsId;
            // The params array is copied into a new list, so later changes to the caller's array
            // do not reach this entity. Calling with no permissions gives an empty list.
            this.Permissions = new List<IPermissionEntity>(permissions);
            this.EtsCollection = new List<IEtsEntity>();
        }

        /// <summary>
        /// Initializes a new instance of the EtsEntity class.
        /// </summary>
        /// <param name="etsName">
        /// The ets name.
        /// </param>
        /// <param name="etsGuid">
        /// The ets Guid.
        /// </param>
        /// <param name="permissions">
        /// Permission entities.
        /// </param>
        public EtsEntity(string etsName, Guid etsGuid, params IPermissionEntity[] permissions)
        {
            this.Name = etsName;
            this.Guid = etsGuid;
            this.Permissions = new List<IPermissionEntity>(permissions);
            this.EtsCollection = new List<IEtsEntity>();
        }

        /// <summary>
        /// Initializes a new instance of the EtsEntity class.
        /// </summary>
        /// <param name="etsId">
        /// The ets Id.
        /// </param>
        /// <param name="etsName">
        /// The ets name.
        /// </param>
        /// <param name="parentEtsId">
        /// The parent Ets Id.
        /// </param>
        /// <param name="permissions">
        /// Permission entities.
        /// </param>
        public EtsEntity(Guid etsId, string etsName, Guid parentEtsId, params IPermissionEntity[] permissions)
        {
            this.EtsId = etsId;
            this.Name = etsName;
            this.ParentEtsId = parentEtsId;
            this.Permissions = new List<IPermissionEntity>(permissions);
            this.EtsCollection = new List<IEtsEntity>();
        }

        /// <summary>
        /// Initializes a new instance of the EtsEntity class.
        /// </summary>
        /// <param name="etsName">
        /// The ets name.
        /// </param>
        /// <param name="permissions">
        /// Permission entities.
        /// </param>
        public EtsEntity(string etsName, params IPermissionEntity[] permissions)
        {
            this.Name = etsName;
            this.Permissions = new List<IPermissionEntity>(permissions);
            this.EtsCollection = new List<IEtsEntity>();
        }

        /// <summary>
        /// Gets an EtsEntity based on the given <paramref name="value"/>
        /// </summary>
        /// <param name="value">
        /// The string value.
        /// </param>
        /// <returns>
        /// The ETS entity.
        /// </returns>
        public static EtsEntity FromString(string value)
        {
            EtsEntity ets = null;
            var permissions = new List<IPermissionEntity>();
            // Only the first '/' separates name from ids. "Orders/3|7/9" gives name "Orders" and
            // permission ids 3 and 7, and the text after the second '/' is ignored. A null value
            // throws NullReferenceException here.
            var tokens = value.Split(new[] { EtsEntity.Separator });
            if (tokens.Length > 0)
            {
                string etsName = tokens[0];
                // Without a '/' the result is null, not an entity with no permissions. "Orders"
                // yields null, while "Orders/" yields an entity holding one permission with id 0.
                if (tokens.Length > 1)
                {
                    var permissionIds = tokens[1].Split(new[] { PermissionSeparator });
                    var permissionId = 0;
                    foreach (var key in permissionIds)
                    {
                        permissionId = 0;
                        // A key that is not an integer still adds a permission, with id 0, because
                        // TryParse leaves 0 on failure. "A/5|x" gives ids 5 and 0, so the count
                        // always matches the number of keys.
                        int.TryParse(key, out permissionId);
                        permissions
                            .Add(new PermissionEntity(permissionId));
                    }

                    // This constructor leaves EtsId, Guid and ParentEtsId at Guid.Empty, so a
                    // parsed entity carries only the name and the permission ids.
                    ets = new EtsEntity(etsName, permissions.ToArray());
                }               
            }
            return ets;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="System.Object"/> to compare with this instance.
        /// </param>
        /// <returns>
        /// The value that indicates whether this equals to obj.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality rests on ToString alone: only Name and the permission ids, in order, are
            // compared. EtsId, Guid, Main, Description and the collections play no part, and
            // "A/3|7" is not equal to "A/7|3".
            var ets = obj as IEtsEntity;
            if (ets != null)
            {
                return string.Equals(this.ToString(), ets.ToString());
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// Returns a string represents this ETS entity instance. 
        /// </summary>
        /// <returns>
        /// The string representation of an <see cref="EtsEntity"/>.
        /// </returns>
        public override string ToString()
        {
            string value = string.Empty;
            // Permissions stays null after the parameterless constructor unless it is set, so the
            // null case must be handled here.
            if (this.Permissions != null)
            {
                value = string.Join(
                    PermissionSeparator.ToString(),
                    this.Permissions.Select(p => p.Id.ToString()).ToArray());
            }

            if (!string.IsNullOrEmpty(this.Name))
            {
                // The output has the form "Name/3|7", the same form FromString reads. A name with
                // no permissions is written as just "Name", which FromString turns into null.
                return this.Name + (!string.IsNullOrEmpty(value) ? Separator + value : string.Empty);
            }

            // Without a name only the ids are returned, for example "3|7", or an empty string when
            // there are none.
            return value;
        }

        /// <summary>
        /// Returns the hash code for this instance. 
        /// </summary>
        /// <returns>
        /// The hash code of a <see cref="EtsEntity"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the same string as Equals, so the two stay consistent. Changing
            // Name or Permissions changes the hash, which breaks lookups in a hash set or
            // dictionary already holding the entity.
            return this.ToString().GetHashCode();
        }
       
    }
}
