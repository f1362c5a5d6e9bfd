using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject ScopeDTO
    /// </summary>
    [DataContract]
    public class ScopeDTO
    {
        /// <summary>
        /// Gets or sets the scope id.
        /// </summary>
        /// <value>The scope id.</value>
        [DataMember]
        public Guid ScopeId { get; set; }

        /// <summary>
        /// Gets or sets the parent scope id.
        /// </summary>
        /// <value>The parent scope id.</value>
        [DataMember]
        public Guid? ParentScopeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the scope.
        /// </summary>
        /// <value>The name of the scope.</value>
        [DataMember]
        public string ScopeName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the scope type id.
        /// </summary>
        /// <value>The scope type id.</value>
        [DataMember]
        public Guid? ScopeTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the scope type.
        /// </summary>
        /// <value>The name of the scope type.</value>
        [DataMember]
        public string ScopeTypeName { get; set; }
    }
}
