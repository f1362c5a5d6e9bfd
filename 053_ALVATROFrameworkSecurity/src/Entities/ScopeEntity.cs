namespace ALVATRO.Framework.Security.Entities
{
    using System;
    using System.Runtime.Serialization;

    using ALVATRO.ToolPattern.Security.Entities;

    /// <summary>
    /// Scope details with name and Id of parentScope
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScopeEntity : IScopeEntity
    {
        /// <summary>
        /// Gets the scope id of the entity.
        /// </summary>
        /// <value>
        /// The scope id.
        /// </value>
        [DataMember]
        public Guid ScopeId { get; private set; }

        /// <summary>
        /// Gets the nullable guid parent scope id.
        /// </summary>
        /// <value>
        /// <c>null</c> id entity is not child; otherwise the parent scope id.
        /// </value>
        [DataMember]
        public Guid? ParentScopeId { get; private set; }

        /// <summary>
        /// Gets or sets the scope name.
        /// </summary>
        /// <value>
        /// The scope name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the scope description.
        /// </summary>
        /// <value>
        /// The scope description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the scope type id where the scope belongs to.
        /// </summary>
        /// <value>
        /// The scope type id where the scope belongs to.
        /// </value>
        [DataMember]
        public Guid ScopeTypeId { get; set; }

        /// <summary>
        /// Gets or sets the scope type name of the scope.
        /// </summary>
        /// <value>
        /// The scope type name of the scope.
        /// </value>
        [DataMember]
        public string ScopeTypeName { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeEntity" /> class.
        /// </summary>
        public ScopeEntity()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeEntity" /> class.
        /// </summary>
        /// <param name="scopeName">Name of the scope.</param>
        /// <param name="parentScopeId">The parent scope id.</param>
        public ScopeEntity(string scopeName, Guid? parentScopeId)
        {
            // ScopeId stays Guid.Empty. The id setters are private, so ids are set only by
            // constructors or deserialization.
            this.Name = scopeName;
            this.ParentScopeId = parentScopeId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeEntity" /> class.
        /// </summary>
        /// <param name="scopeId">The scope id.</param>
        /// <param name="scopeName">Name of the scope.</param>
        /// <param name="parentScopeId">The parent scope id.</param>
        public ScopeEntity(Guid scopeId, string scopeName, Guid? parentScopeId)
        {
            this.ScopeId = scopeId;
            this.Name = scopeName;
            this.ParentScopeId = parentScopeId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeEntity"/> class.
        /// </summary>
        /// <param name="scopeId">The scope id.</param>
        /// <param name="scopeName">Name of the scope.</param>
        /// <param name="parentScopeId">The parent scope id.</param>
        /// <param name="scopeTypeId">The scope type id.</param>
        public ScopeEntity(Guid scopeId, string scopeName, Guid? parentScopeId, Guid scopeTypeId)
        {
            this.ScopeId = scopeId;
            this.Name = scopeName;
            this.ParentScopeId = parentScopeId;
            this.ScopeTypeId = scopeTypeId;
        }

        /// <summary>
        /// Compares the current entity and a given object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// The <see cref="bool" /> true if two objects are same, else false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality between scopes uses only the name, through ToString. Ids, parent and type
            // are ignored, so two scopes with the same name under different parents compare equal.
            // The comparison is ordinal and case-sensitive, and two null names are equal.
            var scope = obj as ScopeEntity;
            if (scope != null)
            {
                return string.Equals(this.ToString(), scope.ToString());
            }

            // Any object that is not a ScopeEntity falls back to reference equality.
            return base.Equals(obj);
        }

        /// <summary>
        /// Return the string (name) of the scope.
        /// </summary>
        /// <returns>
        /// The <see cref="string" /> denotes the name of the scope.
        /// </returns>
        public override string ToString()
        {
            // Equals and GetHashCode depend on this returning Name, so changing it changes
            // equality.
            return this.Name;
        }

        /// <summary>
        /// Returns hash code for the current entity.
        /// </summary>
        /// <returns>
        /// The <see cref="int" /> object denotes the hash code of the object.
        /// </returns>
        public override int GetHashCode()
        {
            // A null name hashes like an empty one, which keeps the hash consistent for scopes
            // whose names are both null.
            return (this.ToString() ?? string.Empty).GetHashCode();
        }
    }
}
