namespace ALVATRO.Framework.Security.Entities
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The scope type entity.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScopeTypeEntity
    {
        /// <summary>
        /// Gets the id of the entity.
        /// </summary>
        /// <value>
        /// The scope type id.
        /// </value>
        [DataMember]
        public Guid ScopeTypeId { get; private set; }

        /// <summary>
        /// Gets or sets the name of the scope type.
        /// </summary>
        /// <value>
        /// The name of the scope type.
        /// </value>
        [DataMember]
        public string ScopeTypeName { get; set; }

        /// <summary>
        /// Gets or sets the description of the scope type.
        /// </summary>
        /// <value>
        /// The description of the scope type.
        /// </value>
        [DataMember]
        public string Description { get; set; }
    }
}
